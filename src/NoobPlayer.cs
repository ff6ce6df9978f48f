/*
 * Player character holding shop data (type, sprite, currency, price). It handles trigger contacts:
 * a balcony puts the game into hold-death, while coins and diamonds are collected into
 * ScoreController's totals.
 */
using UnityEngine;

public class NoobPlayer : MonoBehaviour
{
    public PLAYER_CHAR PlayerType;
    public Sprite ShopBoardSprite;
    public NOOB_CURRENCY Currency;
    public float Price = 100.0f;

    public BuyablePlayer ShoppingPlayer
    {
        // Assigned from outside. This class never reads it.
        get;
        set;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("balcony"))
        {
            // A balcony hit starts hold-death, not immediate death, leaving the revive countdown
            // to decide.
            DieBitch();
        }
        else if (other.gameObject.CompareTag("coin"))
        {
            // Deactivating the pickup removes it from play and gives one coin per pickup.
            other.gameObject.SetActive(false);
            ScoreController.Instance.CurrentCoin = ScoreController.Instance.CurrentCoin + 1;
        }
        else if (other.gameObject.CompareTag("diamond"))
        {
            other.gameObject.SetActive(false);
            // Diamonds add straight to the running total, unlike coins, which go to the current
            // count.
            ScoreController.Instance.TotalDiamond = ScoreController.Instance.TotalDiamond + 1;
        }
    
    }

    public void DieBitch()
    {
        InGameController.Instance.HoldDie();
    }
}
