/*
 * Exercises the gameplay loop end to end by resetting or launching the engine, driving it with
 * text commands through Game.Run and asserting on the text from Program.Render, the floor list in
 * Game.Floors and the singleton controllers. Values seeded with PlayerPrefs before Program.Launch
 * act as saved progress, so tests that need a known starting balance or score call Engine.Reset
 * first. Game.SafeSide returns a side to strike that does not kill the character, which lets a
 * test score on purpose. Game.HoldDeath(n) puts the character into the hold-death state, and
 * Game.Floors[0] is treated throughout as the bottom floor.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void ShortScoreAsTheHudShowsIt()
	{
		Engine.Reset();
		ScoreController score = new GameObject("Score").AddComponent<ScoreController>();
		// The expectations show how values are shortened: 999 stays exact, 1250 is shown as 1.5K+
		// rather than 1.2K+, 2000 stays 2K+ and 2500000 becomes 2.5Mn+.
		Assert.Equal("999", score.GetShortScore(999));
		Assert.Equal("1.5K+", score.GetShortScore(1250));
		Assert.Equal("2K+", score.GetShortScore(2000));
		Assert.Equal("2.5Mn+", score.GetShortScore(2500000));
	}

	[Fact]
	public void LaunchShowsTheMainMenuTotalsSavedCharacterAndTower()
	{
		Engine.Reset();
		PlayerPrefs.SetFloat("KEY_TOTAL_COIN", 12);
		PlayerPrefs.SetFloat("KEY_TOTAL_DIAMOND", 3);
		// The saved character is stored as its enum value cast to int.
		PlayerPrefs.SetInt(PlayerController.PLAYER_KEY, (int)PLAYER_CHAR.CHAR_OMAHA);
		Program.Launch();
		Assert.Equal(MODE.MODE_MAIN_MENU, ModeController.Instance.CurrentMode);
		Assert.Contains("[Main menu] Coins: 12 | Diamonds: 3 | Play board", Program.Render());
		Assert.Equal(PLAYER_CHAR.CHAR_OMAHA, PlayerController.Instance.PlayerScript.PlayerType);
		Assert.Equal(PlayerController.PLAYER_SIDE.SIDE_LEFT, PlayerController.Instance.mPlayerSide);
		// Seven floors make up the tower at launch.
		Assert.Equal(7, Game.Floors.Count);
		// No floor may carry more than one collider before play starts.
		Assert.Empty(Game.Floors.FindAll(f => f.GetComponentsInChildren<Collider2D>().Length > 1));
	}

	[Fact]
	public void PlayShowsTheRunWithCoinsScoreZeroAndTapHints()
	{
		Game.Launch();
		Game.Run("play");
		Assert.Equal(MODE.MODE_INGAME, ModeController.Instance.CurrentMode);
		// A fresh run starts with the bar at 0.50 and zero score and coins.
		Assert.Contains("[In game] Score: 0 | Coins: 0 | Progress: 0.50 | Pause button | Tap left | Tap right", Program.Render());
		Assert.Contains("coin", Program.Render());
	}

	[Fact]
	public void StrikeKnocksOutTheBottomFloorScoresAndRefillsTheBar()
	{
		IngameScene scene = Game.Launch();
		Game.Run("play");
		Fragment second = Game.Floors[1];
		// One strike on the safe side removes the bottom floor and moves the rest down, so the
		// former second floor becomes Floors[0] at y -2.1 while the count stays at 7.
		Game.Run(Game.SafeSide());
		Assert.Same(second, Game.Floors[0]);
		Assert.Equal(-2.1f, second.transform.position.y, 3);
		Assert.Equal(7, Game.Floors.Count);
		Assert.Contains("Score: 1", Program.Render());
		// Which explosion plays depends on the theme index chosen by RandomnessController.
		GameObject explosion = scene.Explosions[RandomnessController.Instance.mThemePrefabIndex];
		Assert.True(explosion.activeSelf);

		float bar = ProgressController.Instance.ProgressBar.value;
		string side = Game.SafeSide();
		Game.Run(side);
		// mPlayerSide is cast to int, with 0 for left and 1 for right, so the character ends up on
		// the side that was struck.
		Assert.Equal(side == "left" ? 0 : 1, (int)PlayerController.Instance.mPlayerSide);
		// Each strike must add between 0.035 and 0.05 to the bar.
		Assert.InRange(ProgressController.Instance.ProgressBar.value, bar + 0.035f, bar + 0.05f);
		// After 1.1 seconds the explosion has been switched off again.
		Game.Run("wait 1.1");
		Assert.False(explosion.activeSelf);
	}

	[Fact]
	public void TouchesAndClicksStrikeOnTheirHalfButNotInTheTopFifth()
	{
		Game.Launch();
		Game.Run("play");
		string side = Game.SafeSide();
		// Screen x 100 falls on the left half and x 1000 on the right half, while y 100 stays near
		// the bottom of the screen.
		Game.Run("touch " + (side == "left" ? 100 : 1000) + " 100");
		Assert.Equal(side == "left" ? 0 : 1, (int)PlayerController.Instance.mPlayerSide);
		side = Game.SafeSide();
		Game.Run("click " + (side == "left" ? 100 : 1000) + " 100");
		Assert.Equal(side == "left" ? 0 : 1, (int)PlayerController.Instance.mPlayerSide);
		// One touch and one click make two strikes in total.
		Assert.Equal(2, ScoreController.Instance.Score);

		Fragment bottom = Game.Floors[0];
		// At y 1700 neither a touch nor a click may remove a floor, so the bottom floor stays the
		// same object.
		Game.Run("touch 100 1700", "click 1000 1700");
		Assert.Same(bottom, Game.Floors[0]);
	}

	[Fact]
	public void TouchingACoinOrDiamondCollectsIt()
	{
		Game.Launch();
		Game.Run("play");
		Vector3 at = PlayerController.Instance.mPlayerObject.transform.position;
		// A coin and a diamond are placed on the character so that the next frame, run with the
		// empty command, collects both.
		GameObject coin = (GameObject)Object.Instantiate(RandomnessController.Instance.CoinPrefab, at, Quaternion.identity);
		Object.Instantiate(RandomnessController.Instance.DiamondPrefab, at, Quaternion.identity);
		Game.Run("");
		Assert.Equal(1, ScoreController.Instance.CurrentCoin);
		Assert.False(coin.activeSelf);
		// A collected diamond goes straight into the saved diamond total.
		Assert.Equal(1f, PlayerPrefs.GetFloat("KEY_TOTAL_DIAMOND", 0));
	}

	[Fact]
	public void BalconyOnTheCharactersSideHoldsItDeadWithoutScoring()
	{
		Game.Launch();
		// HoldDeath(0) dies before any floor is scored, so the score stays at 0.
		Game.HoldDeath(0);
		Assert.True(PlayerController.Instance.IsHoldDead);
		// Unity overloads == on objects, so a destroyed character object also compares equal to
		// null here.
		Assert.True(PlayerController.Instance.mPlayerObject == null);
		Assert.Contains("[Hold death] Countdown: 5 | Revive cost: 1", Program.Render());
		// Exactly one effect object is spawned by the death, and it is gone again after the
		// two-second wait.
		Assert.Single(Object.FindObjectsOfType<CFX_AutoDestructShuriken>());
		Assert.Equal(0, ScoreController.Instance.Score);

		Fragment bottom = Game.Floors[0];
		float bar = ProgressController.Instance.ProgressBar.value;
		// While the character is held dead, left and right commands do nothing and the bar does
		// not drain.
		Game.Run("left", "right", "wait 2");
		Assert.Same(bottom, Game.Floors[0]);
		Assert.Equal(bar, ProgressController.Instance.ProgressBar.value);
		Assert.Empty(Object.FindObjectsOfType<CFX_AutoDestructShuriken>());
	}

	[Fact]
	public void EmptyBarHoldsTheCharacterDead()
	{
		Game.Launch();
		Game.Run("play");
		Game.Run(Game.SafeSide());
		// After one strike, three seconds without input drain the bar to empty.
		Game.Run("wait 3");
		Assert.True(PlayerController.Instance.IsHoldDead);
		Assert.Contains("[Hold death] Countdown: 5 | Revive cost: 1", Program.Render());
	}

	[Fact]
	public void ReviveBringsBackTheRunOrTellsTheBalanceIsShort()
	{
		Engine.Reset();
		PlayerPrefs.SetFloat("KEY_TOTAL_DIAMOND", 1);
		Program.Launch();
		Game.HoldDeath(0);
		// Reviving with exactly one diamond spends all of it, brings the character back, leaves
		// eight floors and resets the bar to 0.5.
		Game.Run("revive");
		Assert.Equal(0, ScoreController.Instance.TotalDiamond);
		Assert.False(PlayerController.Instance.IsHoldDead);
		Assert.True(PlayerController.Instance.mPlayerObject != null);
		Assert.Equal(8, Game.Floors.Count);
		Assert.Equal(0.5f, ProgressController.Instance.ProgressBar.value);

		// The second death costs 2, which the empty balance cannot pay, so a notification appears
		// and the character stays dead.
		Game.Run(Game.Balcony(1));
		Assert.Contains("Revive cost: 2", Program.Render());
		Game.Run("revive");
		Assert.Contains("[Notification] Message: Insufficient Balance!", Program.Render());
		Assert.True(PlayerController.Instance.IsHoldDead);
	}

	[Fact]
	public void ReviveCostDoublesAndAnUnaffordableReviveChangesNothing()
	{
		Engine.Reset();
		PlayerPrefs.SetFloat("KEY_TOTAL_DIAMOND", 3);
		Program.Launch();
		Game.Run("play");
		ScoreController score = ScoreController.Instance;
		// Starting with 3 diamonds, the first revive costs 1 (3 leaves 2, cost becomes 2) and the
		// second costs 2 (2 leaves 0, cost becomes 4).
		score.Revive();
		score.Revive();
		Assert.Equal(0, score.TotalDiamond);
		Assert.Equal(4, score.ReviveCost);
		// With 0 diamonds and a cost of 4, this revive is refused and neither value changes.
		score.Revive();
		Assert.Equal(0, score.TotalDiamond);
		Assert.Equal(4, score.ReviveCost);
	}

	[Fact]
	public void MarketPausesTheCountdownAndBackClosesIt()
	{
		IngameScene scene = Game.Launch();
		Game.HoldDeath(0);
		Game.Run("holdmarket");
		float timer = scene.HoldDeath.timer;
		// With the market open, the countdown timer stays frozen; it runs again once back closes
		// the market.
		Game.Run("wait 2");
		Assert.Equal(timer, scene.HoldDeath.timer);
		Assert.Contains("[Market]", Program.Render());
		Game.Run("back");
		Assert.False(OverlayController.Instance.CheckMarketVisibility());
		Assert.True(PlayerController.Instance.IsHoldDead);
		Game.Run("wait 1");
		Assert.True(scene.HoldDeath.timer < timer);

		// The market can also be reached from the main menu after skipping the death.
		Game.Run("skip", "home", "market");
		Assert.True(OverlayController.Instance.CheckMarketVisibility());
	}

	[Fact]
	public void DeathAddsTheRunToTotalsMovesLastScoresAndReportsThem()
	{
		Engine.Reset();
		// A seeded last score of 4 is used to watch the shift of the last scores.
		PlayerPrefs.SetFloat("KEY_LASTSCORE", 4);
		Program.Launch();
		Game.Run("play");
		Game.Run(Game.SafeSide());
		Game.Run(Game.SafeSide());
		long coins = ScoreController.Instance.CurrentCoin;
		// "wait 4" drains the bar after two strikes, and "skip" ends the countdown and goes to the
		// death screen.
		Game.Run("wait 4", "skip");
		Assert.Contains("[Death] Best: 2 | Total: 2", Program.Render());
		Assert.Equal(2f, PlayerPrefs.GetFloat("KEY_TOTALFLOOR"));
		Assert.Equal(coins, (long)PlayerPrefs.GetFloat("KEY_TOTAL_COIN"));
		// Right after death LastScore still holds 4; only after one more second does it become 2,
		// with 4 moved to SecondLastScore.
		Assert.Equal(4, ScoreController.Instance.LastScore);
		Game.Run("wait 1");
		Assert.Equal(2, ScoreController.Instance.LastScore);
		Assert.Equal(4, ScoreController.Instance.SecondLastScore);
		foreach (string board in new string[] { "YOUR_BEST_LEADERBOARD_ID", "YOUR_TOTAL_LEADERBOARD_ID" })
		{
			// Both boards must have received the run's score of 2.
			Social.LoadScores(board, scores => Assert.Equal("2", scores[0].formattedValue));
		}
	}

	[Fact]
	public void PauseStopsTheBarAndHidesTapHintsUntilResumed()
	{
		Game.Launch();
		Game.Run("play", "pause");
		Assert.Contains("[In game] Score: 0 | Coins: 0 | Progress: 0.50 | Pause button\n[Pause]", Program.Render());
		Game.Run("play");
		Assert.Contains("Tap left | Tap right", Program.Render());

		Game.Run(Game.SafeSide());
		Game.Run("pause");
		float bar = ProgressController.Instance.ProgressBar.value;
		Game.Run("wait 1");
		Assert.Equal(bar, ProgressController.Instance.ProgressBar.value);
		Game.Run("back", "wait 1");
		Assert.DoesNotContain("[Pause]", Program.Render());
		Assert.True(ProgressController.Instance.ProgressBar.value < bar);
	}

	[Fact]
	public void BackStepsToTheScreenBeforeAndANewRunWorksAfterDeath()
	{
		Game.Launch();
		Game.Run("options", "back");
		Assert.Equal(MODE.MODE_MAIN_MENU, ModeController.Instance.CurrentMode);
		Game.Run("shop", "back");
		Assert.Equal(MODE.MODE_MAIN_MENU, ModeController.Instance.CurrentMode);
		Game.Run("options", "credits", "back");
		Assert.Equal(MODE.MODE_OPTIONS, ModeController.Instance.CurrentMode);

		Game.Run("home");
		Game.HoldDeath(0);
		Game.Run("skip", "back");
		Assert.Equal(MODE.MODE_MAIN_MENU, ModeController.Instance.CurrentMode);
		Game.Run("play");
		Assert.Contains("Tap left | Tap right", Program.Render());
		Game.Run(Game.SafeSide());
		Game.Run("wait 1");
		Assert.True(ProgressController.Instance.ProgressBar.value < 0.5f);
	}

	[Fact]
	public void BestIsKeptOnlyWhenHigherAndTotalsOnlyWhenTheyGrow()
	{
		Game.Launch();
		ScoreController score = ScoreController.Instance;
		PlayerPrefs.SetFloat("KEY_HIGHSCORE", 10);
		score.Score = 5;
		// Reset keeps the stored best of 10 against a run of 5 and replaces it when the run scores
		// 12.
		score.Reset();
		Assert.Equal(10, score.GetHighScore());
		score.Score = 12;
		score.Reset();
		Assert.Equal(12, score.GetHighScore());

		PlayerPrefs.SetFloat("KEY_TOTALFLOOR", 50);
		// Setting the total lower than the stored 50 leaves it alone; setting 60 writes it and
		// reports it once to the total board.
		score.TotalFloorDestroyed = 40;
		Assert.Equal(50f, PlayerPrefs.GetFloat("KEY_TOTALFLOOR"));
		score.TotalFloorDestroyed = 60;
		Assert.Equal(60f, PlayerPrefs.GetFloat("KEY_TOTALFLOOR"));
		Social.localUser.Authenticate(ok => { });
		Social.LoadScores("YOUR_TOTAL_LEADERBOARD_ID", scores => Assert.Equal("60", Assert.Single(scores).formattedValue));
	}

	[Fact]
	public void EachFloorTypeIsFollowedOnlyByItsTwoAllowedTypes()
	{
		// For each floor type, this table lists the only two types allowed directly above it.
		Dictionary<FRAG_TYPE, FRAG_TYPE[]> next = new Dictionary<FRAG_TYPE, FRAG_TYPE[]>
		{
			{ FRAG_TYPE.FRAG_BLANK, new[] { FRAG_TYPE.FRAG_LEFT_NO_WINDOW, FRAG_TYPE.FRAG_RIGHT_NO_WINDOW } },
			{ FRAG_TYPE.FRAG_LEFT, new[] { FRAG_TYPE.FRAG_LEFT_NO_WINDOW, FRAG_TYPE.FRAG_BLANK_NO_WINDOW } },
			{ FRAG_TYPE.FRAG_RIGHT, new[] { FRAG_TYPE.FRAG_BLANK_NO_WINDOW, FRAG_TYPE.FRAG_RIGHT_NO_WINDOW } },
			{ FRAG_TYPE.FRAG_LEFT_NO_WINDOW, new[] { FRAG_TYPE.FRAG_BLANK, FRAG_TYPE.FRAG_LEFT } },
			{ FRAG_TYPE.FRAG_RIGHT_NO_WINDOW, new[] { FRAG_TYPE.FRAG_BLANK, FRAG_TYPE.FRAG_RIGHT } },
			{ FRAG_TYPE.FRAG_BLANK_NO_WINDOW, new[] { FRAG_TYPE.FRAG_LEFT, FRAG_TYPE.FRAG_RIGHT } },
		};
		Game.Launch();
		// Thirty resets give the random generator many chances to break the chain rule.
		for (int run = 0; run < 30; run++)
		{
			FragmentController.Instance.Reset();
			// After each reset the bottom floor is always blank.
			Assert.Equal(FRAG_TYPE.FRAG_BLANK, Game.Floors[0].mType);
			for (int i = 1; i < Game.Floors.Count; i++)
			{
				Assert.Contains(Game.Floors[i].mType, next[Game.Floors[i - 1].mType]);
			}
		}
	}

	[Fact]
	public void PickupsLieOnTheSideWithoutABalcony()
	{
		Game.Launch();
		Game.Run("play");
		for (int run = 0; run < 30; run++)
		{
			FragmentController.Instance.Reset();
			// Floors 1 to 6 are checked, skipping the bottom floor; Array.Find returns the first
			// collider whose tag is not balcony, which is taken as the pickup.
			foreach (Fragment floor in Game.Floors.GetRange(1, 6))
			{
				Collider2D pickup = System.Array.Find(floor.GetComponentsInChildren<Collider2D>(), c => !c.gameObject.CompareTag("balcony"));
				float x = pickup.transform.position.x - floor.transform.position.x;
				string type = floor.mType.ToString();
				// Floor types whose names contain LEFT expect the pickup at +2, those containing
				// RIGHT expect -2, and the rest compare x with itself, so only the next line's
				// magnitude of 2 applies to them.
				Assert.Equal(type.Contains("LEFT") ? 2 : type.Contains("RIGHT") ? -2 : x, x);
				Assert.Equal(2, System.Math.Abs(x));
			}
		}
	}
}
