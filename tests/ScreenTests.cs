/*
 * Checks the menu screens, shop purchases, sound setting, credits, achievements, sign-in and the
 * rate-us dialog. It uses the same Game and Program helpers, seeds saved values through
 * PlayerPrefs and then reads rendered text, captured output or saved keys. Several tests reload
 * IngameScene.LEVEL and step two frames to show that a value lasts across a new scene load.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void ShopShowsTheBestOfSavedAndThisRunAndFreshBoards()
	{
		Engine.Reset();
		PlayerPrefs.SetFloat("KEY_HIGHSCORE", 5);
		Program.Launch();
		// A saved best of 5 loses to a run of 9, so the shop shows 9 as best and total, while the
		// last-run board still reads 0.
		Game.HoldDeath(9);
		Game.Run("skip", "home", "shop");
		Assert.Contains("[Shop] Best: 9 | Total: 9 | Coins: 0 | Diamonds: 0 | Best board: 9 | Last board: 0 | Second last board: 0 | Total board: 9 | Current board: 9", Program.Render());
		// After one more second the last-run board shows 9.
		Game.Run("wait 1", "home", "shop");
		Assert.Contains("Last board: 9", Program.Render());
	}

	[Fact]
	public void BuyingACharacterPaysUnlocksAndPlaysIt()
	{
		Game.Launch();
		Game.Run("shop", "char CHAR_DROGO");
		Assert.Contains("*DROGO*", Program.Render());
		Assert.Contains("buy: False", Game.Output("buy"));
		PlayerPrefs.SetFloat("KEY_TOTAL_COIN", 120);
		// With 120 coins the purchase succeeds and leaves 20, so this character costs 100 coins
		// and is recorded under its achievement key.
		Assert.Contains("buy: True", Game.Output("buy"));
		Assert.Contains("[Shop] Best: 0 | Total: 0 | Coins: 20", Program.Render());
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_DROGO", 0));
		Game.Run("home", "play");
		Assert.Equal(PLAYER_CHAR.CHAR_DROGO, PlayerController.Instance.PlayerScript.PlayerType);
	}

	[Fact]
	public void BuyPaysInTheCharactersCurrencyOnceAndTomIsAlwaysBought()
	{
		Game.Launch();
		Game.Run("shop", "char CHAR_BROOT");
		BuyablePlayer broot = PlayerController.Instance.PlayerScript.ShoppingPlayer;
		ScoreController.Instance.TotalDiamond = 9;
		// This character is paid for in diamonds: 9 is one short, and at 10 the purchase succeeds.
		Assert.False(broot.Buy());
		Assert.False(broot.IsBought());
		ScoreController.Instance.TotalDiamond = 10;
		Assert.True(broot.Buy());
		// Buying an owned character returns true without charging again, so the balance stays at 0
		// and the character becomes the saved choice.
		Assert.True(broot.Buy());
		Assert.Equal(0, ScoreController.Instance.TotalDiamond);
		Assert.Equal((int)PLAYER_CHAR.CHAR_BROOT, PlayerPrefs.GetInt(PlayerController.PLAYER_KEY, 0));

		Game.Run("char CHAR_TOM");
		Assert.True(PlayerController.Instance.PlayerScript.ShoppingPlayer.Buy());
		// Buying CHAR_TOM needs no balance and saves it as the selected character; the default of
		// 1 proves that 0 was actually written.
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerController.PLAYER_KEY, 1));
	}

	[Fact]
	public void SoundChoiceMutesTheAudioAndSurvivesANewLaunch()
	{
		Game.Launch();
		Game.Run("options", "sound off");
		Assert.Contains("[Options] Sound off button\n", Program.Render());
		Assert.Equal(0f, AudioListener.volume);
		AudioListener.volume = 1f;
		Application.LoadLevel(IngameScene.LEVEL);
		// Two frames after a scene load the saved mute setting is applied again, even though the
		// volume was set back to 1.
		Program.Frames(2);
		Assert.Equal(0f, AudioListener.volume);
		Game.Run("sound on");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void CreditsLinkOpensItsAddressAndBackGoesToOptions()
	{
		Game.Launch();
		Game.Run("options", "credits");
		Assert.Contains("[Credits] Link button", Program.Render());
		Assert.Contains("opened " + IngameScene.CREDITS_LINK, Game.Output("link"));
		Game.Run("back");
		Assert.Equal(MODE.MODE_OPTIONS, ModeController.Instance.CurrentMode);
	}

	[Fact]
	public void AchievementsUnlockAtDeathByTheirRulesAndAreReported()
	{
		Engine.Reset();
		// 999 saved floors plus a run of 347 give 1346 lifetime floors at death.
		PlayerPrefs.SetFloat("KEY_TOTALFLOOR", 999);
		Program.Launch();
		Game.HoldDeath(347);
		Game.Run("skip");
		foreach (string key in new string[] { "ACH_NOOB", "ACH_APPRENTICE", "ACH_OMAHA" })
		{
			Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("ACH_BERSERK", 0));
		Assert.Contains("YOUR_NOOB_ACHIEVEMENT_ID 100% completed", Game.Output("achievements"));
		Assert.Contains("YOUR_BEST_LEADERBOARD_ID: 347", Game.Output("leaderboard"));
	}

	[Fact]
	public void NoobIsOnlyRevealedNearByAndGoldenHammerNeedsTwo800RunsInARow()
	{
		Game.Launch();
		Game.HoldDeath(800);
		// Each run ends with skip, a one-second wait and home so the next HoldDeath starts from
		// the menu.
		Game.Run("skip", "wait 1", "home");
		Assert.Equal(0, PlayerPrefs.GetInt("ACH_GOLDENHAMMER", 0));
		Game.HoldDeath(330);
		Game.Run("skip", "wait 1", "home");
		// A run of 330 does not unlock ACH_NOOB, and the achievement list shows it at 0 percent.
		Assert.Equal(0, PlayerPrefs.GetInt("ACH_NOOB", 0));
		Assert.Contains("YOUR_NOOB_ACHIEVEMENT_ID 0%\n", Game.Output("achievements"));
		Game.HoldDeath(800);
		Game.Run("skip", "wait 1", "home");
		// Because the 330 run came in between, this 800 run alone does not unlock the golden
		// hammer; the 801 run that follows it directly does.
		Assert.Equal(0, PlayerPrefs.GetInt("ACH_GOLDENHAMMER", 0));
		Game.HoldDeath(801);
		Game.Run("skip");
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_GOLDENHAMMER", 0));
	}

	[Fact]
	public void OmahaUnlocksByLifetimeFloorsAndAnUnlockSurvivesANewLaunch()
	{
		Engine.Reset();
		// 1990 saved floors plus a run of 10 give 2000 lifetime floors, which must unlock Omaha
		// and stay unlocked after a scene reload.
		PlayerPrefs.SetFloat("KEY_TOTALFLOOR", 1990);
		Program.Launch();
		Game.HoldDeath(10);
		Game.Run("skip");
		Application.LoadLevel(IngameScene.LEVEL);
		Program.Frames(2);
		Assert.True(AchivementController.Instance.GetCharacterFromEnum(PLAYER_CHAR.CHAR_OMAHA).IsUnlocked());
		Assert.True(AchivementController.Instance.GetCharacterFromEnum(PLAYER_CHAR.CHAR_TOM).IsUnlocked());
		Assert.False(AchivementController.Instance.GetCharacterFromEnum(PLAYER_CHAR.CHAR_BILLY).IsUnlocked());
	}

	[Fact]
	public void SignInComesFourSecondsAfterLaunchAndLoadsTheServiceState()
	{
		Engine.Reset();
		// The service records Drogo as complete before launch, and the game only picks this up
		// after it signs in.
		Social.ReportProgress("YOUR_DROGO_ACHIEVEMENT_ID", 100, ok => { });
		Program.Launch();
		BuyablePlayer drogo = AchivementController.Instance.GetCharacterFromEnum(PLAYER_CHAR.CHAR_DROGO);
		// At 3.8 seconds the game has not signed in yet; by 4.1 seconds it has, and Drogo is
		// unlocked and saved.
		Game.Run("wait 3.8");
		Assert.False(Social.localUser.authenticated);
		Assert.False(drogo.IsUnlocked());
		Game.Run("wait 0.3");
		Assert.True(Social.localUser.authenticated);
		Assert.True(drogo.IsUnlocked());
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_DROGO", 0));
	}

	[Fact]
	public void RateUsDialogShowsOnTheMainMenuThenWaitsADay()
	{
		Game.Launch();
		int now = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
		// RateUsTime is stored as seconds since the Unix epoch, and setting it two days back
		// (172800 seconds) makes the dialog due.
		PlayerPrefs.SetFloat("RateUsTime", now - 2 * 24 * 3600);
		string shown = Game.Output(() =>
		{
			// Panels are refreshed up to 300 times until RateUsTime moves within an hour of now,
			// which the test takes as showing the dialog.
			for (int i = 0; i < 300 && PlayerPrefs.GetFloat("RateUsTime") < now - 3600; i++)
			{
				UIController.Instance.RefreshPanels();
			}
		});
		Assert.Equal("[rate-us dialog] shown\n", shown);
		// With the time just updated, 300 more refreshes must not show the dialog again.
		Assert.Equal("", Game.Output(() =>
		{
			for (int i = 0; i < 300; i++)
			{
				UIController.Instance.RefreshPanels();
			}
		}));
	}
}
