/*
 * Keeps a vertical stack of fragment objects: each hit spawns a new fragment on top, removes the
 * front-most one, shifts the rest down and scores the hit. Reset and revive destroy and rebuild
 * the background, platform and whole stack through RandomnessController, and only reset picks a
 * new theme first. Each new fragment's type is chosen from the previous top fragment's type. Mode
 * changes show or hide coins on every fragment, and entering the main menu or the shop also resets
 * the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;

public class FragmentController : BaseController
{
    public int FrontRunnerIndex = 0;
    public Transform mFragParent;
    /// <summary>
    /// Counts fragments added since the last reset or revive. AddFrag increments it and removal
    /// never decrements it, so after hits it exceeds the list size.
    /// </summary>
    public int fragCount = 0;

    /// <summary>
    /// Inspector trigger: when set, the next Update performs one respawn on the player's current
    /// side and clears the flag.
    /// </summary>
    public bool debugBool;

    /// <summary>
    /// Ordered from front to top: index 0 is the next fragment removed, and the last element is the
    /// anchor for the next one added.
    /// </summary>
    public List<Fragment> mFraglist = new List<Fragment>();

    private GameObject mBGObject;
    private GameObject mPlatformObject;
    public Transform mPlatformTransform;
    /// <summary>
    /// Y position of the first fragment when the list is empty.
    /// </summary>
    public float _fragStartPos = -2.1f;

    /// <summary>
    /// One shared generator for all type choices.
    /// </summary>
    private static readonly System.Random mRandom = new System.Random();

    static FragmentController _instance = null;
    public static FragmentController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Singleton: the most recently awakened instance is the one Instance returns.
        _instance = this;
    }

    void Start()
    {
        InGameController.Instance.AddController(this);
        Reset();
    }

    override protected void ResetController()
    {
        if (mBGObject != null)
        {
            Destroy(mBGObject);
        }
        if (mPlatformObject != null)
        {
            Destroy(mPlatformObject);
        }
        // The theme is re-rolled before the new background and platform are created, so both use
        // the same new theme.
        RandomnessController.Instance.RandomizeTheme();
        mBGObject = RandomnessController.Instance.InstantiateBG(Vector3.zero, Quaternion.identity);
        mPlatformObject = RandomnessController.Instance.InstantiatePlatform(mPlatformTransform.position, mPlatformTransform.rotation);
        fragCount = 0;
        // The list must be emptied before adding, so the first fragment starts at _fragStartPos
        // instead of stacking on old ones. The result is one coinless fragment plus six more,
        // seven in all.
        RemoveAllFrags();
        AddFragWithoutCoin();
        for (int i = 0; i < 6; i++)
        {
            AddFrag();
        }
    }

    override protected void ReviveController()
    {
        if (mBGObject != null)
        {
            Destroy(mBGObject);
        }
        if (mPlatformObject != null)
        {
            Destroy(mPlatformObject);
        }
        // Unlike reset, the theme is kept. The rebuilt stack has one coinless fragment plus seven,
        // eight in all.
        mBGObject = RandomnessController.Instance.InstantiateBG(Vector3.zero, Quaternion.identity);
        mPlatformObject = RandomnessController.Instance.InstantiatePlatform(mPlatformTransform.position, mPlatformTransform.rotation);
        fragCount = 0;
        RemoveAllFrags();
        AddFragWithoutCoin();
        for (int i = 0; i < 7; i++)
        {
            AddFrag();
        }
    }

    void Update()
    {
        if (debugBool)
        {
            debugBool = false;
            RespawnFrag(PlayerController.Instance.mPlayerSide);
        }	
    }

    public void Hit(PlayerController.PLAYER_SIDE side)
    {
        RespawnFrag(side);
    }

    private void RemoveAllFrags()
    {
        foreach (Fragment frag in mFraglist)
        {
            Destroy(frag.gameObject);
        }
        mFraglist.Clear();
    }

    private void AddFragWithoutCoin()
    {
        // The first fragment of a fresh stack has its coin removed.
        Fragment newFrag = AddFrag();
        newFrag.RemoveCoin();
    }

    private Fragment AddFrag()
    {
        // With an empty list these defaults stand, so the first fragment is FRAG_BLANK at (0,
        // _fragStartPos).
        FRAG_TYPE type = FRAG_TYPE.FRAG_BLANK;
        FRAG_TYPE prevType = FRAG_TYPE.FRAG_LEFT;
        Vector3 pos = new Vector3(0, _fragStartPos, 0);
        if (mFraglist.Count > 0)
        {
            Fragment previous = mFraglist[mFraglist.Count - 1];
            pos = previous.GetNextPos();
            prevType = previous.mType;
            // Windowed types (BLANK, LEFT, RIGHT) are followed by a NO_WINDOW type, and NO_WINDOW
            // types by a windowed one, so the two kinds alternate. For example, after FRAG_LEFT
            // the next is LEFT_NO_WINDOW or BLANK_NO_WINDOW, never RIGHT_NO_WINDOW. An unlisted
            // type falls through and leaves FRAG_BLANK.
            switch (prevType)
            {
                case FRAG_TYPE.FRAG_BLANK:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_LEFT_NO_WINDOW, FRAG_TYPE.FRAG_RIGHT_NO_WINDOW);
                    break;
                case FRAG_TYPE.FRAG_LEFT:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_LEFT_NO_WINDOW, FRAG_TYPE.FRAG_BLANK_NO_WINDOW);
                    break;
                case FRAG_TYPE.FRAG_RIGHT:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_BLANK_NO_WINDOW, FRAG_TYPE.FRAG_RIGHT_NO_WINDOW);
                    break;
                case FRAG_TYPE.FRAG_LEFT_NO_WINDOW:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_BLANK, FRAG_TYPE.FRAG_LEFT);
                    break;
                case FRAG_TYPE.FRAG_RIGHT_NO_WINDOW:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_BLANK, FRAG_TYPE.FRAG_RIGHT);
                    break;
                case FRAG_TYPE.FRAG_BLANK_NO_WINDOW:
                    type = RandomTwoValue(FRAG_TYPE.FRAG_LEFT, FRAG_TYPE.FRAG_RIGHT);
                    break;
                default:
                    break;
            }
        }
        else
        {
            prevType = FRAG_TYPE.FRAG_BLANK_NO_WINDOW;
        }
        
        GameObject newFrag = RandomnessController.Instance.InstantiateNextFragment(type, pos, Quaternion.identity);
        // Parenting under mFragParent keeps all fragments grouped in the hierarchy.
        newFrag.transform.parent = mFragParent;
        // The spawned prefab is expected to carry a Fragment component, since it is stored and
        // returned directly.
        Fragment fragComponent = newFrag.GetComponent<Fragment>();
        mFraglist.Add(fragComponent);
        fragCount++;
        return fragComponent;
    }

    private FRAG_TYPE RandomTwoValue(FRAG_TYPE first, FRAG_TYPE second)
    {
        double random = mRandom.NextDouble();
        // NextDouble is in [0, 1), so each value has an even 50% chance.
        if (random < 0.5)
        {
            return first;
        }
        return second;
    }

    private void RemoveFrag(PlayerController.PLAYER_SIDE side)
    {
        //1. Take out reference to front-most fragment
        Fragment firstFrag = mFraglist[0];
        // After the front fragment is removed, every remaining one drops by its height, so the
        // stack's bottom stays in place. For example, with Size.y of 2, a fragment at y 3 moves to
        // 1.
        mFraglist.Remove(firstFrag);
        //2. Move all remaining fragments down by its size
        foreach (Fragment frag in mFraglist)
        {
            frag.transform.position -= new Vector3(0, firstFrag.Size.y, 0);
        }
        firstFrag.Remove();
        // The shared explosion object is switched on and immediately asked to run its Deactivate
        // handler.
        RandomnessController.Instance.GetExplosion().SetActive(true);
        RandomnessController.Instance.GetExplosion().SendMessage("Deactivate");
        // The score is added after a fixed update so a hit that also kills or holds the player dead
        // does not count.
        StartCoroutine(IncreaseScore());
    }

    IEnumerator IncreaseScore()
    {
        // Waiting one fixed update lets a death or hold-death caused by the same hit register
        // first, so it scores nothing.
        yield return new WaitForFixedUpdate();
        if (!IsDead && !IsHoldDead)
        {
            ScoreController.Instance.Score += 1;
        }
    }

    private void RespawnFrag(PlayerController.PLAYER_SIDE side)
    {
        // Adding before removing places the new fragment from the current top's GetNextPos. The
        // following shift then moves it down too. The list is never empty when RemoveFrag reads
        // index 0, and its size is unchanged.
        AddFrag();
        RemoveFrag(side);
    }

    override public void OnModeChange(MODE newMode)
    {
        // Modes not listed keep coinState false, so their coins are hidden.
        bool coinState = false;
        switch(newMode)
        {
            case MODE.MODE_MAIN_MENU:
                coinState = false;
                Reset();
                break;
            case MODE.MODE_INGAME:
                coinState = true;
                break;
            case MODE.MODE_SHOP:
                coinState = false;
                Reset();
                break;
        }
        // This runs after any Reset, so freshly built fragments also get the coin state.
        foreach (Fragment frag in mFraglist)
        {
            frag.ShowCoin(coinState);
        }
    }
}
