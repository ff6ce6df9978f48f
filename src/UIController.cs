/*
 * Shows and hides groups of UI objects to match the current MODE and writes score, coin and
 * diamond counts into Text lists. Awake publishes the static Instance and registers with
 * InGameController. Start selects the main menu and draws the panels after the frame ends.
 * RefreshPanels turns the mode and player flags into one visibility flag per group and updates
 * only the counters that screen needs. Escape and the button handlers change the mode through
 * ModeController, returning early while an ad is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Parse;

public class UIController : BaseController
{

	public GameObject HomeScreenRewardButton;
	
	/// <summary>
	/// RefreshPanels toggles each list as a group and skips null entries.
	/// </summary>
	public List<GameObject> MainMenuUIItems = new List<GameObject>();
	public List<GameObject> InGameUIItems = new List<GameObject>();
	public List<GameObject> ShopMenuUIItems = new List<GameObject>();
	public List<GameObject> OptionsMenuUIItems = new List<GameObject>();
	public List<GameObject> CreditMenuUIItems = new List<GameObject>();
	public List<GameObject> PauseMenuUIItems = new List<GameObject>();
	public List<GameObject> DeathMenuUIItems = new List<GameObject>();
	public List<GameObject> HoldDeathMenuUIItems = new List<GameObject>();
	public List<GameObject> NonHoldDeathMenuUIItems = new List<GameObject>();
	public List<GameObject> MarketMenuUIItems = new List<GameObject>();
	
	/// <summary>
	/// Each list is rewritten by its matching Refresh method through ScoreController.GetShortScore.
	/// </summary>
	public List<Text> CurrentScoreRefreshable = new List<Text>();
	public List<Text> BestScoreRefreshable = new List<Text>();
	public List<Text> TotalScoreRefreshable = new List<Text>();
	public List<Text> CurrentCoinRefreshable = new List<Text>();
	public List<Text> TotalCoinRefreshable = new List<Text>();
	
	public List<Text> TotalDiamondRefreshable = new List<Text>();

	private static UIController _instance = null;
	
	public static UIController Instance
	{
		get { return _instance;}
	}
	
	private void Awake()
	{
		// A later UIController's Awake would replace this reference.
		_instance = this;
		
		InGameController.Instance.AddController(this);
	}

	// Use this for initialization
	void Start () 
	{
		ModeController.Instance.CurrentMode = MODE.MODE_MAIN_MENU;
		
		StartCoroutine(Init());
	}
	
	private IEnumerator Init()
	{
		// This delays the first RefreshPanels until after this frame's Start and Update calls.
		yield return new WaitForEndOfFrame();
		
		RefreshPanels();
	}
	
	public override void OnModeChange(MODE newMode)
	{
		RefreshPanels();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// On Android, Unity reports the back button as KeyCode.Escape.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// The mode step runs only when neither the ad nor the overlay consumes the back press.
			if (!AdController.Instance.CheckOnBackPressed() && !OverlayController.Instance.CheckOnBackPressed())
			{
				switch (ModeController.Instance.CurrentMode)
				{
					case MODE.MODE_MAIN_MENU:
						break;
						
					// Back on the death screen returns to the main menu, and back while paused
					// resumes. During live play it changes nothing here.
					case MODE.MODE_INGAME:
						if (PlayerController.Instance.IsDead)
						{
							ModeController.Instance.CurrentMode = MODE.MODE_MAIN_MENU;
						}
						else if (PlayerController.Instance.IsPause)
						{
							InGameController.Instance.Resume();
						}
						
						break;
					case MODE.MODE_OPTIONS:
						ModeController.Instance.CurrentMode = MODE.MODE_MAIN_MENU;
						break;
					case MODE.MODE_SHOP:
						ModeController.Instance.CurrentMode = MODE.MODE_MAIN_MENU;
						break;
					case MODE.MODE_CREDIT:
						// Credits sit under Options, so back from Credits goes up one level.
						ModeController.Instance.CurrentMode = MODE.MODE_OPTIONS;
						break;
					default:
						break;
				}
				
				// This runs even when the mode stayed the same, so the panels are redrawn from the
				// current flags.
				RefreshPanels();
			}
		}
	}
	
	public void RefreshPanels()
	{
		// Every flag starts false, so any group the switch does not pick, or all groups in an
		// unlisted mode, is hidden.
		bool showMain = false;
		bool showInGame = false;
		bool showShop = false;
		bool showPause = false;
		bool showHoldDeath = false;
		bool showDeath = false;
		bool showOptions = false;
		bool showCredit = false;

		switch (ModeController.Instance.CurrentMode)
		{
		case MODE.MODE_MAIN_MENU:
			showMain = true;
			RefreshTotalCoin();
			RefreshTotalDiamond();
			
			CallRateUsDialog();
			
			break;
		case MODE.MODE_INGAME:
			showInGame = true;
			
			// Death outranks hold-death and pause and replaces the in-game HUD. Hold-death and
			// pause keep the HUD under them. With IsDead and IsPause both true, only the death
			// group shows.
			if (PlayerController.Instance.IsDead)
			{
				showDeath = true;
				showInGame = false;
			}
			else if (PlayerController.Instance.IsHoldDead)
			{
				showHoldDeath = true;
			}
			else if (PlayerController.Instance.IsPause)
			{
				showPause = true;
			}
			
			if (showDeath)
			{
				RefreshBestScore();
				RefreshTotalScore();
			}
			break;
		case MODE.MODE_SHOP:
			showShop = true;
			
			RefreshBestScore();
			RefreshTotalScore();
			RefreshTotalCoin();
			RefreshTotalDiamond();
			break;
		case MODE.MODE_OPTIONS:
			showOptions = true;
			break;
		case MODE.MODE_CREDIT:
			showCredit = true;
			break;
		}
		

		
		foreach (GameObject obj in MainMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showMain);
			}
		}
		
		foreach (GameObject obj in InGameUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showInGame);
			}
		}
		
		foreach (GameObject obj in ShopMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showShop);
			}
		}
		
		foreach (GameObject obj in OptionsMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showOptions);
			}
		}
		
		foreach (GameObject obj in CreditMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showCredit);
			}
		}
		
		foreach (GameObject obj in PauseMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showPause);
			}
		}
		
		foreach (GameObject obj in DeathMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showDeath);
			}
		}
		
		foreach (GameObject obj in HoldDeathMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(showHoldDeath);
			}
		}
		
		// This group is the inverse: it is visible whenever the hold-death group is hidden, even
		// outside game mode.
		foreach (GameObject obj in NonHoldDeathMenuUIItems)
		{
			if (obj != null)
			{
				obj.SetActive(!showHoldDeath);
			}
		}
		
		// In every mode, the reward button follows ad availability.
		HomeScreenRewardButton.SetActive(AdController.Instance.IsRewardAdAvailable());

		
		AnchorController.Instance.RefreshPos();
	}
	
	private void CallRateUsDialog()
	{
		int UnixTimestamp = (int)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1))).TotalSeconds;
		// After a dialog, a new one is possible only once 86400 s have passed since the stored
		// time. Each eligible refresh then has a 1 in 7 chance, since Range(0,7) yields 0–6 and
		// only 5 triggers it. The time is saved only when the dialog shows.
		if (PlayerPrefs.HasKey("RateUsTime"))
		{
			float timeStamp = PlayerPrefs.GetFloat("RateUsTime");
			if (UnixTimestamp >= timeStamp + (1 * 24 * 3600))
			{
				if (UnityEngine.Random.Range(0, 7) == 5)
				{
					NoobDialogPlugin.CallRateUsDialog();
					PlayerPrefs.SetFloat("RateUsTime", UnixTimestamp);
				}
			}
		}
		else
		{
			if (UnityEngine.Random.Range(0, 7) == 5)
			{
				NoobDialogPlugin.CallRateUsDialog();
				PlayerPrefs.SetFloat("RateUsTime", UnixTimestamp);
			}
		}
	}
	
	public void RefreshCurrentScore()
	{
		foreach (Text text in CurrentScoreRefreshable)
		{
			if (text != null)
			{
				text.text = "" + ScoreController.Instance.GetShortScore();
			}
		}
	}
	
	public void RefreshBestScore()
	{
		foreach (Text text in BestScoreRefreshable)
		{
			if (text != null)
			{
				// This shows the larger of the stored high score and the current Score. With a
				// high score of 120 and a Score of 150, the text shows 150.
				long score = ScoreController.Instance.GetHighScore();
				if (ScoreController.Instance.Score > score)
				{
					score = ScoreController.Instance.Score;
				}
				
				text.text = "" + ScoreController.Instance.GetShortScore(score);
			}
		}
	}
	
	public void RefreshTotalScore()
	{
		foreach (Text text in TotalScoreRefreshable)
		{
			if (text != null)
			{
				// The total-score display shows TotalFloorDestroyed.
				text.text = "" + ScoreController.Instance.GetShortScore(ScoreController.Instance.TotalFloorDestroyed);
			}
		}
	}

	internal void RefreshCurrentCoin()
	{
		foreach (Text text in CurrentCoinRefreshable)
		{
			if (text != null)
			{
				text.text = "" + ScoreController.Instance.GetShortScore(ScoreController.Instance.CurrentCoin);
			}
		}
	}

	internal void RefreshTotalCoin()
	{
		foreach (Text text in TotalCoinRefreshable)
		{
			if (text != null)
			{
				text.text = "" + ScoreController.Instance.GetShortScore(ScoreController.Instance.TotalCoin);
			}
		}
	}

	internal void RefreshTotalDiamond()
	{
		foreach (Text text in TotalDiamondRefreshable)
		{
			if (text != null)
			{
				text.text = "" + ScoreController.Instance.GetShortScore(ScoreController.Instance.TotalDiamond);
			}
		}
	}
	
	public void ChangeMode(MODE modeToOpen)
	{
		// While an ad is visible, the request is dropped without logging.
		if (AdController.Instance.CheckIfAdIsVisible())
		{
			return;
		}
		
		NoobLogger.Log("Opening mode - " + modeToOpen.ToString());
		
		ModeController.Instance.CurrentMode = modeToOpen;
	}
	
	public void ChangeModeToMarket()
	{
		// The market opens as an overlay and leaves the mode unchanged.
		OverlayController.Instance.ShowMarket();
	}
	
	public void ChangeModeToShop()
	{
		ChangeMode(MODE.MODE_SHOP);
	}
	
	public void ChangeModeToOptions()
	{
		ChangeMode(MODE.MODE_OPTIONS);
	}

	public void ChangeModeToMain()
	{
		ChangeMode(MODE.MODE_MAIN_MENU);
	}
	
	public void ChangeModeToCredits()
	{
		ChangeMode(MODE.MODE_CREDIT);
	}
	
	public void OnMenuBoardClick()
	{
		if (AdController.Instance.CheckIfAdIsVisible())
		{
			return;
		}
		
		// In game the board resumes, on the main menu it starts a game, and in other modes it only
		// refreshes.
		if (ModeController.Instance.CurrentMode == MODE.MODE_INGAME)
		{
			InGameController.Instance.Resume();
		}
		else if (ModeController.Instance.CurrentMode == MODE.MODE_MAIN_MENU)
		{
			ModeController.Instance.CurrentMode = MODE.MODE_INGAME;
		}
		
		// Resume does not assign a mode here, so the panels are redrawn explicitly.
		Instance.RefreshPanels();
	}
}
