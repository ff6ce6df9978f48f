/*
 * Keeps one instance that holds the score achievements and the buyable characters, links them to
 * the platform's achievement records, runs their unlock checks and opens the platform's
 * achievement and leaderboard screens. Awake publishes the instance. Start then registers with the
 * in-game controller and fills both lists. LoadAchievements matches returned records only against
 * entries already in the lists, so records that arrive before Start has run link to nothing. The
 * screen handlers do nothing while an ad is visible.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class AchivementController : BaseController
{
    /// <summary>
    /// Set in Awake and null before then; if several instances wake, the last one wins.
    /// </summary>
    private static AchivementController _instance = null;
    public static AchivementController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Checked in insertion order each time CheckForAchievements runs.
    /// </summary>
    private List<NoobAchivement> mAchievementList = new List<NoobAchivement>();
    /// <summary>
    /// Characters, searched by GetCharacterFromEnum and checked alongside the achievements.
    /// </summary>
    private List<BuyablePlayer> PlayerList = new List<BuyablePlayer>();

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        InGameController.Instance.AddController(this);
        mAchievementList.Add(new ApprehenticeAch());
        mAchievementList.Add(new BerserkAch());
        mAchievementList.Add(new CarnageAch());
        mAchievementList.Add(new DestroyerAch());
        mAchievementList.Add(new WrathAch());
        mAchievementList.Add(new DemiGodAch());
        mAchievementList.Add(new GodAch());
        mAchievementList.Add(new NoobAch());
        mAchievementList.Add(new GoldenHammerAch());

        PlayerList.Add(new TomAch());
        PlayerList.Add(new DrogoAch());
        PlayerList.Add(new OmahaAch());
        PlayerList.Add(new BillyAch());
        PlayerList.Add(new BrootAch());
        PlayerList.Add(new HammerSinghAch());
    }
    public void LoadAchievements()
    {
        // The callback can run after this method returns, and each returned record is matched by
        // id against both lists.
        Social.LoadAchievements((IAchievement[] achievements) =>
        {
            if (achievements.Length > 0)
            {
                NoobLogger.Log("Got " + achievements.Length + " achievement instances");
                string lsTemp = "My achievements:\n";
                foreach (IAchievement achievement in achievements)
                {
                    lsTemp += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
                    // Every entry whose id equals the record's id gets the record, replacing any
                    // earlier link. Entries with no match keep a null AchievementInterface, so
                    // IsUnlocked relies on the PlayerPrefs flag alone.
                    foreach (NoobAchivement Ach in mAchievementList)
                    {
                        if (Ach.getID().Equals(achievement.id))
                        {
                            Ach.AchievementInterface = achievement;
                        }
                    }
                    foreach (BuyablePlayer Player in PlayerList)
                    {
                        if (Player.getID().Equals(achievement.id))
                        {
                            Player.AchievementInterface = achievement;
                        }
                    }
                }
                NoobLogger.Log(lsTemp);
            }
            else
            {
                NoobLogger.Log("No achievements returned");
            }
        });
    }

    protected override void DieController()
    {
        // The unlock checks run whenever the base class invokes this override.
        CheckForAchievements();
    }

    void CheckForAchievements()
    {
        // Characters in PlayerList are checked too, since some unlock by score.
        foreach (NoobAchivement Ach in mAchievementList)
        {
            Ach.CheckForCompletion();
        }
        foreach (BuyablePlayer Player in PlayerList)
        {
            Player.CheckForCompletion();
        }
    }
    /// <summary>
    /// Returns the first character whose PlayerChar matches, or null when none does, as before
    /// Start fills the list.
    /// </summary>
    public BuyablePlayer GetCharacterFromEnum(PLAYER_CHAR playerChar)
    {
        foreach (BuyablePlayer player in PlayerList)
        {
            if (player.PlayerChar == playerChar)
            {
                return player;
            }
        }
        return null;
    }
    public void OnAchievementClick()
    {
        // A click made while an ad is visible is ignored.
        if(AdController.Instance.CheckIfAdIsVisible())
        {
            return;
        }
        Social.ShowAchievementsUI();
    }

    public void OnLeaderboardClick()
    {
        if(AdController.Instance.CheckIfAdIsVisible())
        {
            return;
        }
        Social.ShowLeaderboardUI();
    }
}
