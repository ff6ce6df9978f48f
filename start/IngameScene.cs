// The start's scene: builds the Ingame scene in code from the game's own classes, wired the way
// the scene holds their fields, with blank placeholder art. Not a scene file.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IngameScene
{
	/// <summary>
	/// Application.loadedLevel of the Ingame scene; the Splash scene comes first.
	/// </summary>
	public const int LEVEL = 1;
	public const string CREDITS_LINK = "https://example.com/credits";
	const int THEMES = 2;

	public static IngameScene Current;

	public List<GameObject> Screens = new List<GameObject>();
	public GameObject MainMenu, InGame, Shop, PauseButton;
	public HoldDeath HoldDeath;
	public GotoLinkUIButton Link;
	public List<GameObject> Explosions = new List<GameObject>();
	public List<Anchorable> TapHints = new List<Anchorable>();

	GameObject root;

	/// <summary>
	/// Everything is made under an inactive root, then woken at once, so each Awake finds its
	/// fields wired. Awake, Start and Update run in the order the objects are made.
	/// </summary>
	public static IngameScene Build()
	{
		Current = new IngameScene();
		Current.Make();
		return Current;
	}

	void Make()
	{
		root = new GameObject(NoobConstants.SCENE_INGAME);
		root.SetActive(false);

		// The script order: ModeController and InGameController first, as other Awakes use them.
		// FragmentController listens for modes before UIController's Start opens the main menu, so
		// the coins are hidden there. ScoreController and UIController come before PlayerController,
		// so the death screen shows the totals with the run added and back is handled by UIController
		// first.
		Add<ModeController>("ModeController");
		Add<InGameController>("InGameController");
		Add<ScoreController>("ScoreController");
		RandomnessController randomness = Add<RandomnessController>("RandomnessController");
		FragmentController fragments = Add<FragmentController>("FragmentController");
		UIController ui = Add<UIController>("UIController");
		PlayerController player = Add<PlayerController>("PlayerController");
		ProgressController progress = Add<ProgressController>("ProgressController");
		Add<AchivementController>("AchivementController");
		Add<NoobGPGManager>("NoobGPGManager");
		OptionsManager options = Add<OptionsManager>("OptionsManager");
		Add<MusicController>("MusicController");
		OverlayController overlay = Add<OverlayController>("OverlayController");
		AnchorController anchors = Add<AnchorController>("AnchorController");
		GameObject camera = Obj("Main Camera", root, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScript>();

		// The world: the tower's parent, the platform's place and the two places to strike from.
		fragments.mFragParent = Obj("Tower", root, Vector3.zero).transform;
		fragments.mPlatformTransform = Obj("Platform position", root, new Vector3(0, -3f, 0)).transform;
		player.Pos_Left = Obj("Pos_Left", root, new Vector3(-2, fragments._fragStartPos, 0)).transform;
		player.Pos_Right = Obj("Pos_Right", root, new Vector3(2, fragments._fragStartPos, 0)).transform;
		player.mDieParticle = Prefab("Die particle");
		player.mDieParticle.AddComponent<ParticleSystem>();
		player.mDieParticle.AddComponent<CFX_AutoDestructShuriken>();

		// Prefabs: pick-ups, characters, and per theme a background, a platform, the two kinds of
		// fragment and an explosion.
		randomness.CoinPrefab = Pickup("coin");
		randomness.DiamondPrefab = Pickup("diamond");
		foreach (PLAYER_CHAR c in System.Enum.GetValues(typeof(PLAYER_CHAR)))
		{
			GameObject character = Prefab(c.ToString(), 1, 1);
			NoobPlayer noob = character.AddComponent<NoobPlayer>();
			noob.PlayerType = c;
			noob.Currency = c == PLAYER_CHAR.CHAR_OMAHA || c == PLAYER_CHAR.CHAR_BROOT ? NOOB_CURRENCY.DIAMOND : NOOB_CURRENCY.COIN;
			noob.Price = noob.Currency == NOOB_CURRENCY.DIAMOND ? 10 : 100;
			noob.ShopBoardSprite = Blank(2, 1);
			character.AddComponent<Animator>();
			character.AddComponent<Collider2D>();
			randomness.mPlayerPrefabs.Add(character);
		}
		for (int theme = 0; theme < THEMES; theme++)
		{
			randomness.mBGPrefabs.Add(Prefab("Background " + theme, 7.7f, 13.7f));
			randomness.PlatformPrefabs.Add(Prefab("Platform " + theme, 5, 1));
			randomness.WindowsFragmentPrefabs.Add(Fragment("Windowed fragment " + theme));
			randomness.NoWindowsFragmentPrefabs.Add(Fragment("Windowless fragment " + theme));
			GameObject explosion = Obj("Explosion " + theme, root, new Vector3(0, fragments._fragStartPos, 0), 4, 1.5f);
			explosion.SetActive(false);
			explosion.AddComponent<TimedDisabler>();
			explosion.AddComponent<ExplosionScript>();
			explosion.AddComponent<SortLayerFix>();
			randomness.ExplosionObjects.Add(explosion);
			Explosions.Add(explosion);
		}

		// The screens, each a group that UIController shows by mode.
		MainMenu = Group("Main menu", ui.MainMenuUIItems);
		ui.TotalCoinRefreshable.Add(Label(MainMenu, "Coins"));
		ui.TotalDiamondRefreshable.Add(Label(MainMenu, "Diamonds"));
		Obj("Play board", MainMenu, Vector3.zero);

		InGame = Group("In game", ui.InGameUIItems);
		ui.CurrentScoreRefreshable.Add(Label(InGame, "Score"));
		ui.CurrentCoinRefreshable.Add(Label(InGame, "Coins"));
		progress.ProgressBar = Obj("Progress", InGame, Vector3.zero).AddComponent<Slider>();
		PauseButton = Obj("Pause button", InGame, Vector3.zero);
		ui.NonHoldDeathMenuUIItems.Add(PauseButton);
		TapHint(progress, anchors, "Tap left", ANCHOR_POS.ANCHOR_LEFT_BOTTOM);
		TapHint(progress, anchors, "Tap right", ANCHOR_POS.ANCHOR_RIGHT_BOTTOM);

		Shop = Group("Shop", ui.ShopMenuUIItems);
		ui.BestScoreRefreshable.Add(Label(Shop, "Best"));
		ui.TotalScoreRefreshable.Add(Label(Shop, "Total"));
		ui.TotalCoinRefreshable.Add(Label(Shop, "Coins"));
		ui.TotalDiamondRefreshable.Add(Label(Shop, "Diamonds"));
		Board<BestShopScore>("Best board");
		Board<LastShopScore>("Last board");
		Board<SecondLastShopScore>("Second last board");
		Board<TotalShopScore>("Total board");
		Board<CurrentScore>("Current board");

		GameObject optionsScreen = Group("Options", ui.OptionsMenuUIItems);
		options.SoundOnButton = Obj("Sound on button", optionsScreen, Vector3.zero);
		options.SoundOffButton = Obj("Sound off button", optionsScreen, Vector3.zero);

		Link = Obj("Link button", Group("Credits", ui.CreditMenuUIItems), Vector3.zero).AddComponent<GotoLinkUIButton>();
		Group("Pause", ui.PauseMenuUIItems);
		GameObject death = Group("Death", ui.DeathMenuUIItems);
		ui.BestScoreRefreshable.Add(Label(death, "Best"));
		ui.TotalScoreRefreshable.Add(Label(death, "Total"));
		GameObject holdDeath = Group("Hold death", ui.HoldDeathMenuUIItems);
		HoldDeath = holdDeath.AddComponent<HoldDeath>();
		HoldDeath.TimerText = Label(holdDeath, "Countdown");
		HoldDeath.ReviveCount = Label(holdDeath, "Revive cost");
		ui.HomeScreenRewardButton = Group("Reward button", new List<GameObject>());

		overlay.MarketOverlay = Group("Market", new List<GameObject>());
		overlay.NotificationOverlay = Group("Notification", new List<GameObject>());
		overlay.NotificationText = Label(overlay.NotificationOverlay, "Message");

		root.SetActive(true);
	}

	T Add<T>(string name) where T : Component, new()
	{
		return Obj(name, root, Vector3.zero).AddComponent<T>();
	}

	static GameObject Obj(string name, GameObject parent, Vector3 position, float width = 0, float height = 0)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = position;
		obj.transform.parent = parent.transform;
		if (width > 0)
		{
			obj.AddComponent<SpriteRenderer>().sprite = Blank(width, height);
		}
		return obj;
	}

	/// <summary>
	/// A prefab template stays inactive; Instantiate gives an active copy.
	/// </summary>
	static GameObject Prefab(string name, float width = 0, float height = 0)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		if (width > 0)
		{
			obj.AddComponent<SpriteRenderer>().sprite = Blank(width, height);
		}
		return obj;
	}

	/// <summary>
	/// Blank placeholder art of the given size in world units, at 100 pixels a unit.
	/// </summary>
	static Sprite Blank(float width, float height)
	{
		return Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
	}

	/// <summary>
	/// A floor 1.5 high with a balcony at each side, where a pick-up or the character would stand.
	/// </summary>
	static GameObject Fragment(string name)
	{
		GameObject frag = Prefab(name, 4, 1.5f);
		Fragment fragment = frag.AddComponent<Fragment>();
		fragment.LeftBlacony = Obj("LeftBlacony", frag, new Vector3(-2, 0, 0), 1, 0.5f);
		fragment.RightBalcony = Obj("RightBalcony", frag, new Vector3(2, 0, 0), 1, 0.5f);
		foreach (GameObject balcony in new GameObject[] { fragment.LeftBlacony, fragment.RightBalcony })
		{
			balcony.tag = "balcony";
			balcony.AddComponent<Collider2D>();
		}
		return frag;
	}

	static GameObject Pickup(string tag)
	{
		GameObject pickup = Prefab(tag, 0.5f, 0.5f);
		pickup.tag = tag;
		pickup.AddComponent<Collider2D>();
		return pickup;
	}

	GameObject Group(string name, List<GameObject> items)
	{
		GameObject screen = Obj(name, root, Vector3.zero);
		screen.SetActive(false);
		items.Add(screen);
		Screens.Add(screen);
		return screen;
	}

	static Text Label(GameObject screen, string name)
	{
		return Obj(name, screen, Vector3.zero).AddComponent<Text>();
	}

	void Board<T>(string name) where T : RefreshableParent, new()
	{
		GameObject board = Obj(name, Shop, Vector3.zero);
		board.AddComponent<TextMesh>();
		board.AddComponent<T>();
	}

	void TapHint(ProgressController progress, AnchorController anchors, string name, ANCHOR_POS corner)
	{
		GameObject hint = Obj(name, InGame, Vector3.zero, 1, 1);
		hint.AddComponent<TapButtons>();
		Anchorable anchorable = hint.AddComponent<Anchorable>();
		anchorable.GlobalAnchor = corner;
		anchorable.LocalAnchor = corner;
		anchors.AnchorObjects.Add(anchorable);
		progress.TapButtons.Add(hint);
		TapHints.Add(anchorable);
	}
}
