/*
 * Tracks the current run's score and coins, the lifetime coin, diamond and floor totals, the high
 * score, the last two scores and the revive cost. Most of these are kept in PlayerPrefs as floats
 * and cast back to long. Awake publishes the singleton and Start registers it with
 * InGameController, whose callbacks drive each run: entering in-game mode resets it, a revive
 * spends diamonds, and death folds the run into the totals and stores the last scores. Setters on
 * current values refresh UIController, and the short-score helpers format scores for display.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ScoreController : BaseController 
{      
	private const string KEY_HIGHSCORE = "KEY_HIGHSCORE";   
    private const string KEY_TOTALFLOOR = "KEY_TOTALFLOOR"; 
    private const string KEY_LASTSCORE = "KEY_LASTSCORE";
    private const string KEY_SECONDLASTSCORE = "KEY_SECONDLASTSCORE";

    private const string KEY_TOTAL_COIN = "KEY_TOTAL_COIN";
    private const string KEY_TOTAL_DIAMOND = "KEY_TOTAL_DIAMOND";
    private long _currentCoin = 0;
    private long _totalCoin = 0;
    private long _totalDiamond = 0;
    private long _score = 0;
    private long _lastScore = 0;
    private long _secondLastScore = 0;
    private long _reviveCost = 0;

    private long _totalFloorDestroyed = 0;

    
    private static ScoreController _instance = null;
    public static ScoreController Instance{get{return _instance;}}

    // Awake
    void Awake () 
    {
        _instance = this;
    }


    /// <summary>
    /// Coins picked up this run; DieController adds them to TotalCoin.
    /// </summary>
    public long CurrentCoin
    {
        get{return _currentCoin;}
        set
        {
            _currentCoin = value;
            UIController.Instance.RefreshCurrentCoin();
        }
    }

    public long TotalCoin
    {
        get
        {
            // Zero or less counts as not loaded, so a zero total is read from PlayerPrefs again on
            // each get.
            if(_totalCoin <= 0)
            {
                _totalCoin = LoadTotalCoin();
            }
            return _totalCoin;
        }
        set
        {
            _totalCoin = value;
            SaveTotalCoin(value);
        }
    }

    /// <summary>
    /// Loads lazily like TotalCoin; a set also saves the value and refreshes the diamond display.
    /// </summary>
    public long TotalDiamond
    {
        get
        {
            if(_totalDiamond <= 0)
            {
                _totalDiamond = LoadTotalDiamond();
            }

            return _totalDiamond;
        }
        set
        {
            _totalDiamond = value;
            SaveTotalDiamond(value);

            UIController.Instance.RefreshTotalDiamond();
        }
    }

    public long Score
    {
    	get
    	{
    		return _score;
    	}
        set
        {
            _score = value;
            UIController.Instance.RefreshCurrentScore();
        }
    }

    public long LastScore
    {
        get{
            // Read from PlayerPrefs on every get, so it changes only once SaveLastScores has run.
            _lastScore = (long)PlayerPrefs.GetFloat(KEY_LASTSCORE, 0);
            return _lastScore;
        }
    }

    public long SecondLastScore
    {
        get{
            _secondLastScore = (long)PlayerPrefs.GetFloat(KEY_SECONDLASTSCORE, 0);
            return _secondLastScore;
        }
    }

    /// <summary>
    /// ResetController sets this to 1 for each run and each paid revive doubles it, so costs go 1,
    /// 2, 4 diamonds.
    /// </summary>
    public long ReviveCost
    {
        get{
            return _reviveCost;
        }
        private set{
            _reviveCost = value;
        }
    }

    public long TotalFloorDestroyed
    {
        get
        {
            if(_totalFloorDestroyed <= 0)
            {
                _totalFloorDestroyed = LoadTotalFloor();
            }

            return _totalFloorDestroyed;
        }
        set
        {
            _totalFloorDestroyed = value;
            SaveTotalFloor(_totalFloorDestroyed);
        }
    }


    private long LoadTotalFloor()
    {
        return (long)PlayerPrefs.GetFloat(KEY_TOTALFLOOR, 0);
    }
    private void SaveTotalFloor(long floor)
    {
        // Writes and reports only a larger total, so a smaller value set through
        // TotalFloorDestroyed stays in the field but is not saved.
        if(floor > LoadTotalFloor())
        {
            PlayerPrefs.SetFloat(KEY_TOTALFLOOR, floor);
            if(NoobGPGManager.Instance != null)
            {
                NoobGPGManager.Instance.SendScoreToTotalLeaderBoard(floor);
            }
        }
    }


    private long LoadTotalCoin()
    {
        return (long)PlayerPrefs.GetFloat(KEY_TOTAL_COIN, 0);
    }
    private void SaveTotalCoin(long coins)
    {
        PlayerPrefs.SetFloat(KEY_TOTAL_COIN, coins);
    }

    private long LoadTotalDiamond()
    {
        return (long)PlayerPrefs.GetFloat(KEY_TOTAL_DIAMOND, 0);
    }
    private void SaveTotalDiamond(long diamonds)
    {
        PlayerPrefs.SetFloat(KEY_TOTAL_DIAMOND, diamonds);
    }
    
    void Start () 
    {
        InGameController.Instance.AddController(this);
    }

    protected override void ResetController ()
    {
        // The high score is saved before Score is zeroed; in the other order the run's score would
        // be lost.
        SetHighScore (_score);
        Score = 0;
        CurrentCoin = 0;
        ReviveCost = 1;
    }

    public bool CanRevive()
    {
        if(TotalDiamond >= ReviveCost)
        {
            return true;
        }
        return false;
    }

    protected override void ReviveController ()
    {
        // Example: 5 diamonds at cost 1 leaves 4 and cost 2; the next revive leaves 2 and cost 4.
        if(TotalDiamond >= ReviveCost)
        {
            TotalDiamond -= ReviveCost;
            ReviveCost *= 2;
        }
    }

    public long GetHighScore () 
    {
        return (long)PlayerPrefs.GetFloat (KEY_HIGHSCORE, 0); 
    }
    
    private void SetHighScore (long score) 
    {
        if (score > GetHighScore ()) {
            PlayerPrefs.SetFloat (KEY_HIGHSCORE, score);
        }
    }

    protected override void DieController ()
    {
        // The run's score is added to the lifetime floor total, and its coins to the coin total.
        TotalFloorDestroyed += Score;
        TotalCoin += CurrentCoin;

        if(NoobGPGManager.Instance != null)
        {
            NoobGPGManager.Instance.SendScoreToBestLeaderBoard(Score);
        }

        // Invoke finds the method by its name string, so renaming SaveLastScores breaks this call;
        // it runs one second later.
        Invoke("SaveLastScores", 1f);
    }

    public override void OnModeChange (MODE newMode)
    {
        // Only entering in-game mode acts, by calling the inherited Reset.
        switch (newMode) {
        case MODE.MODE_MAIN_MENU:
            break;
        case MODE.MODE_INGAME:
            Reset ();
            break;
        case MODE.MODE_SHOP:
            break; 
        }
    }

    void SaveLastScores()
    {
        // The old last score moves to second-last before the current score overwrites it; in the
        // reverse order both keys would hold the current score.
        PlayerPrefs.SetFloat(KEY_SECONDLASTSCORE, LastScore);
        PlayerPrefs.SetFloat(KEY_LASTSCORE, _score);
    }
    
    public string GetShortScore()
    {
        return GetShortScore(Score);
    }
    
    public string GetShortScore(long score)
    {
		// Examples: 999 gives "999", 1500 gives "1.5K+", 2000000 gives "2Mn+".
		if (score >= 1000000) { //MILLIONS
			return CalculateShortScore(score, 1000000.0, "Mn+");
		} else { //THOUSANDS
			if (score >= 1000) {
				return CalculateShortScore(score, 1000.0, "K+");
			} else { //under 1000
				return score.ToString();
			}    
		}
    }
    
    private string CalculateShortScore(long score, double places, string suffix) 
    {
		double scoreDouble = score / places;
        // Rounds to the nearest half, with midpoints away from zero: 1234 gives 1.234, doubled
        // 2.468, rounded 2, halved 1; 1750 gives 3.5 doubled, which rounds up to 4, so 2.
        scoreDouble = Math.Round(scoreDouble * 2, MidpointRounding.AwayFromZero) / 2;
        // Whole values drop the decimal ("2K+"); halves use "n1", which gives one decimal place
        // with culture-dependent separators ("1.5K+").
        if (scoreDouble % 1 == 0) 
        {
            return ((int)scoreDouble).ToString () + suffix;
        } 
        else 
        {
            return scoreDouble.ToString ("n1") + suffix;
        }
    }
}
