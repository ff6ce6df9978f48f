/*
 * Defines the achievement types, the shop characters and the Google Play Games manager. The
 * NoobAchivement base keeps unlock state in PlayerPrefs under getKey() and reports progress to the
 * Social platform under getID(). Each subclass decides in CheckForCompletion when to unlock. The
 * floor ladder runs Apprentice 1000, Berserk 3000, Carnage 7000, Destroyer 15000, Wrath 30000,
 * DemiGod 100000 and God 1000000 lifetime floors. BuyablePlayer treats buying a character as
 * unlocking its achievement. NoobGPGManager activates Play Games four seconds after Start and,
 * once sign-in succeeds, loads scores and asks AchivementController to link records. Platform
 * reports go out only while a manager instance exists, but the local flag is always written.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class ApprehenticeAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_APPRENTICE_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // The first rung of the lifetime floor ladder: 1000 floors across all runs.
        if (lFloorDestroyed >= 1000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_APPRENTICE";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class BerserkAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_BERSERK_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // 3000 lifetime floors.
        if (lFloorDestroyed >= 3000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_BERSERK";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class BillyAch : BuyablePlayer
{
    /// <summary>
    /// Each character constructor sets PlayerChar, which is how GetCharacterFromEnum and Buy
    /// identify the character.
    /// </summary>
    public BillyAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_BILLY;
    }
    public override string getID()
    {
        return "YOUR_BILLY_ACHIEVEMENT_ID";
    }

    /// <summary>
    /// With an empty check, Billy unlocks only through Buy or through a saved flag or completed
    /// platform record read by IsUnlocked.
    /// </summary>
    public override void CheckForCompletion()
    {

    }

    public override string getKey()
    {
        return "ACH_BILLY";
    }
}

public class BrootAch : BuyablePlayer
{
    public BrootAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_BROOT;
    }
    public override string getID()
    {
        return "YOUR_BROOT_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {

    }

    public override string getKey()
    {
        return "ACH_BROOT";
    }
}

/// <summary>
/// A character for the shop. Buying one is unlocking its achievement; price, currency and board
/// come from its NoobPlayer.
/// </summary>
public abstract class BuyablePlayer : NoobAchivement, IBuyable
{
    /// <summary>
    /// Chosen by the subclass constructor and passed to ChangePlayerIndex when bought or selected.
    /// </summary>
    public PLAYER_CHAR PlayerChar { get; set; }
    /// <summary>
    /// Must be set before GetPrice, GetCurrency or GetBoardSprite is called, since each reads from
    /// it.
    /// </summary>
    public NoobPlayer Player { get; set; }

    public override bool IsCharacterAchivement()
    {
        return true;
    }

    public long GetPrice()
    {
        return (long)Player.Price;
    }

    public NOOB_CURRENCY GetCurrency()
    {
        return Player.Currency;
    }

    public Sprite GetBoardSprite()
    {
        return Player.ShopBoardSprite;
    }

    /// <summary>
    /// Uses IsUnlocked, which can also write the PlayerPrefs flag when a completed platform record
    /// is linked.
    /// </summary>
    public bool IsBought()
    {
        return IsUnlocked();
    }

    /// <summary>
    /// A character not yet bought is paid for from the coin or diamond total; false when that is
    /// short. A bought character is saved as the one played.
    /// </summary>
    public bool Buy()
    {
        if (!IsBought())
        {
            ScoreController score = ScoreController.Instance;
            if (GetCurrency() == NOOB_CURRENCY.COIN)
            {
                if (score.TotalCoin < GetPrice())
                {
                    return false;
                }
                score.TotalCoin -= GetPrice();
            }
            else
            {
                if (score.TotalDiamond < GetPrice())
                {
                    return false;
                }
                score.TotalDiamond -= GetPrice();
            }
            // Payment is taken before unlocking, so the flag is only set once the balance has been
            // reduced.
            UnlockAchievement();
        }
        RandomnessController.Instance.ChangePlayerIndex(PlayerChar);
        return true;
    }
}

public class CarnageAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_CARNAGE_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // Third rung of the ladder, at 7000 lifetime floors.
        if (lFloorDestroyed >= 7000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_CARNAGE";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class DemiGodAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_DEMIGOD_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // 100 * 1000 is 100000, which is computed as an int and fits before it is compared with
        // the long count.
        if (lFloorDestroyed >= 100 * 1000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_DEMIGOD";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class DestroyerAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_DESTROYER_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // 15 * 1000 is 15000 lifetime floors, between Carnage and Wrath.
        if (lFloorDestroyed >= 15 * 1000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_DESTROYER";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class DrogoAch : BuyablePlayer
{
    public DrogoAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_DROGO;
    }
    public override string getID()
    {
        return "YOUR_DROGO_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {

    }

    public override string getKey()
    {
        return "ACH_DROGO";
    }
}

public class GodAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_HAMMERGOD_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // 1000 * 1000 is 1000000, the top rung, and still fits in an int.
        if (lFloorDestroyed >= 1000 * 1000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_HAMMERGOD";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class GoldenHammerAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_GOLDENHAMMER_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lCurrentScore = ScoreController.Instance.Score;
        long lLastScore = ScoreController.Instance.LastScore;
        // Both the current and the previous score must reach 800. For example, 900 after 799 does
        // not unlock.
        if (lCurrentScore >= 800 && lLastScore >= 800)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_GOLDENHAMMER";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public class HammerSinghAch : BuyablePlayer
{
    public HammerSinghAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_HAMMER;
    }
    public override string getID()
    {
        return "YOUR_HAMMERSINGH_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {

    }

    public override string getKey()
    {
        return "ACH_HAMMERSINGH";
    }
}

public class NoobAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_NOOB_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lScore = ScoreController.Instance.Score;
        // A score of exactly 347 unlocks. Any other score from 325 to 350 only reveals, so 330
        // reveals while 351 and 324 do nothing.
        if (lScore == 347)
        {
            UnlockAchievement();
        }
        else if (lScore >= 325 && lScore <= 350)
        {
            RevealAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_NOOB";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}

public abstract class NoobAchivement
{
    /// <summary>
    /// Null until LoadAchievements links a record with the same id.
    /// </summary>
    public IAchievement AchievementInterface;
    public abstract string getID();
    public abstract string getKey();
    public abstract bool IsCharacterAchivement();
    public abstract void CheckForCompletion();
    /// <summary>
    /// A completed platform record is copied into PlayerPrefs, so later calls return true even
    /// without a record. The flag is never cleared here, so once set it keeps returning true
    /// whatever the record says.
    /// </summary>
    public virtual bool IsUnlocked()
    {
        if (AchievementInterface != null)
        {
            if (AchievementInterface.completed)
            {
                PlayerPrefs.SetInt(getKey(), 1);
                return true;
            }
        }
        if (PlayerPrefs.GetInt(getKey(), 0) == 1)
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// Reports 100 percent progress, and the callback only logs the outcome. The local flag is
    /// written straight away, without waiting for the callback, so the achievement counts locally
    /// even if the report fails.
    /// </summary>
    public virtual void UnlockAchievement()
    {
        if (NoobGPGManager.Instance != null)
        {
            Social.ReportProgress (getID (), 100.0d, (bool success) => {
                NoobLogger.LogWarning (getKey () + " Achievement post result = " + success);
            });
        }
        PlayerPrefs.SetInt(getKey(), 1);
    }
    /// <summary>
    /// Reporting 0 percent reveals the achievement without unlocking it, and no local flag is
    /// written.
    /// </summary>
    public virtual void RevealAchievement()
    {
        if (NoobGPGManager.Instance != null)
        {
            Social.ReportProgress(getID(), 0.0d, (bool success) =>
            {
                NoobLogger.LogWarning(getKey() + " Achievement revealed = " + success);
            });
        }
    }
}
public class NoobGPGManager : BaseController
{
    const string BEST_LEADERBOARD_ID = "YOUR_BEST_LEADERBOARD_ID";
    const string TOTAL_LEADERBOARD_ID = "YOUR_TOTAL_LEADERBOARD_ID";

    private static NoobGPGManager _instance = null;
    public static NoobGPGManager Instance
    {
        get { return _instance; }
    }

	/// <summary>
	/// Publishing the instance here means UnlockAchievement's null check sees the manager from the
	/// first frame on.
	/// </summary>
	void Awake ()
	{
        _instance = this;
        AddMeToController();
	}

	// Use this for initialization
	void Start ()
	{
        // Invoke finds Initialize by its name as a string, so renaming the method breaks this call
        // without a compile error.
        Invoke("Initialize", 4);
	}

	void Initialize()
	{
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			// Activation makes Play Games the Social platform, so the Social calls in this file go
			// to it from then on.
			GooglePlayGames.PlayGamesPlatform.Activate();

			Social.localUser.Authenticate((bool success) => {
				NoobLogger.LogWarning("Authentication result = " + success);
				// Scores and achievement state are fetched once signed in. Until then unlock checks
				// rely on PlayerPrefs alone.
				if (success)
				{
					LoadScore();
					AchivementController.Instance.LoadAchievements();
				}
			});
	}

    public void SendScoreToBestLeaderBoard(long score)
    {
			// The score is sent unchanged, and the callback only logs whether the report
			// succeeded.
			Social.ReportScore (score, BEST_LEADERBOARD_ID, (bool success) => {
				NoobLogger.LogWarning ("Report to best result = " + success);
			});
    }

    public void SendScoreToTotalLeaderBoard(long score)
    {
			Social.ReportScore (score, TOTAL_LEADERBOARD_ID, (bool success) => {
				NoobLogger.LogWarning ("Report to total result = " + success);
			});
    }

    public void LoadScore()
    {
        // Reads the total leaderboard and only logs the entries, at error level, without storing
        // anything.
        Social.LoadScores(TOTAL_LEADERBOARD_ID, (IScore[] scores) => {
            if (scores.Length > 0)
            {
                NoobLogger.LogError("Got " + scores.Length + " scores");
                string lsTemp = "Leaderboard:\n";
                foreach (IScore score in scores)
                {
                    lsTemp += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
                }
                NoobLogger.LogError(lsTemp);
            }
            else
            {
                NoobLogger.LogError("No scores loaded");
            }
        });
    }
}

public class OmahaAch : BuyablePlayer
{
    public OmahaAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_OMAHA;
    }
    public override string getID()
    {
        return "YOUR_OMAHA_ACHIEVEMENT_ID";
    }

    public override void CheckForCompletion()
    {
        long lScore = ScoreController.Instance.Score;
        long lDestroyedFloor = ScoreController.Instance.TotalFloorDestroyed;
        // Either condition is enough. A run scoring 120 with 2500 lifetime floors unlocks, and so
        // does a score of 300 with no floors.
        if (lScore >= 300 || lDestroyedFloor >= 2000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_OMAHA";
    }

    public override bool IsCharacterAchivement()
    {
        return true;
    }
}

public class TomAch : BuyablePlayer
{
    public TomAch()
    {
        PlayerChar = PLAYER_CHAR.CHAR_TOM;
    }
    public override bool IsUnlocked()
    {
        // Always true, so Buy skips payment and unlocking for this character and only selects it.
        return true;
    }
    public override string getID()
    {
        return "";
    }

    public override void CheckForCompletion()
    {

    }

    public override string getKey()
    {
        return "ACH_TOM";
    }
}

public class WrathAch : NoobAchivement
{
    public override string getID()
    {
        return "YOUR_WRATH_ACHIEVEMENT_ID";
    }
    public override void CheckForCompletion()
    {
        long lFloorDestroyed = ScoreController.Instance.TotalFloorDestroyed;
        // 30 * 1000 is 30000 lifetime floors, the rung just below DemiGod.
        if (lFloorDestroyed >= 30 * 1000)
        {
            UnlockAchievement();
        }
    }

    public override string getKey()
    {
        return "ACH_WRATH";
    }

    public override bool IsCharacterAchivement()
    {
        return false;
    }
}
