/*
 * Runs the revive-or-die countdown shown after a hold-death, counting down and displaying whole
 * seconds. When it reaches zero it calls Skip unless a revive is underway. The countdown freezes
 * while the market opened from this screen is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoldDeath : MonoBehaviour
{
    /// <summary>
    /// Casting to int shows 5 at first, because (int)5.9 is 5.
    /// </summary>
    public const float TIMER_MAX = 5.9f;

    public Text TimerText;
    public Text ReviveCount;

    public float timer = TIMER_MAX;

    private bool mIsReviving = true;
    private bool mIsBuying = false;

    void OnEnable()
    {
        timer = TIMER_MAX;
        if (ScoreController.Instance != null)
        {
            ReviveCount.text = (string.Empty + ScoreController.Instance.GetShortScore(ScoreController.Instance.ReviveCost));
        }
        // Every time the screen is shown, both flags are cleared and the timer restarts.
        mIsReviving = false;
        mIsBuying = false;
    }

	// Update is called once per frame
	void Update () 
    {   
        // While buying, the timer is frozen until the market closes.
        if (mIsBuying)
        {
            if (OverlayController.Instance.CheckMarketVisibility())
            {
                return;
            }
            mIsBuying = false;
        }


        if (timer <= 0)
        {
            if (mIsReviving) // revive in process
            {
                return;
            }
            Skip();
            return;
        }

        timer -= Time.deltaTime;
        TimerText.text = string.Empty + (int)timer;
	}

    public void Revive()
    {
        if (mIsReviving)
        {
            return;
        }
        // Set before the balance check so repeated taps are ignored. It is cleared again only when
        // the revive cannot be paid.
        mIsReviving = true;

        if (ScoreController.Instance.CanRevive())
        {
            InGameController.Instance.Revive();
        }
        else
        {
            OverlayController.Instance.ShowNotification("Insufficient Balance!");
            mIsReviving = false;
        }
    }

    public void Skip()
    {
        InGameController.Instance.Die();
    }

    public void OpenMarket()
    {
        mIsBuying = true;
        OverlayController.Instance.ShowMarket();
    }
}
