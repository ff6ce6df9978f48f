// The start: runs the Ingame scene on the engine stand-in, turns each typed line into what the
// scene's buttons or the device would do, runs frames, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float FRAME = 1f / 60f;
	public const string PREFS_FILE = "PlayerPrefs.txt";

	public static void Main(string[] args)
	{
		PlayerPrefs.FilePath = PREFS_FILE;
		Launch();
		Console.WriteLine(Render());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot do that: " + e.Message);
			}
			Console.WriteLine(Render());
		}
	}

	/// <summary>
	/// Loads the Ingame scene at the end of the first frame; the second runs its Start.
	/// </summary>
	public static void Launch()
	{
		Engine.LevelLoader = level => IngameScene.Build();
		Application.LoadLevel(IngameScene.LEVEL);
		Frames(2);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step(FRAME);
		}
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		IngameScene scene = IngameScene.Current;
		switch (words.Length == 0 ? "" : words[0])
		{
			case "": break;
			case "left": Input.PressKey(KeyCode.LeftArrow); break;
			case "right": Input.PressKey(KeyCode.RightArrow); break;
			case "touch": Input.Tap(new Vector2(Number(words[1]), Number(words[2]))); break;
			case "click": Input.Click(new Vector3(Number(words[1]), Number(words[2]), 0)); break;
			case "back": Input.ReleaseKey(KeyCode.Escape); break;
			case "play": UIController.Instance.OnMenuBoardClick(); break;
			case "pause":
				if (!Shown(scene.PauseButton)) return;
				InGameController.Instance.Pause();
				UIController.Instance.RefreshPanels();
				break;
			case "home": UIController.Instance.ChangeModeToMain(); break;
			case "shop": UIController.Instance.ChangeModeToShop(); break;
			case "options": UIController.Instance.ChangeModeToOptions(); break;
			case "credits": UIController.Instance.ChangeModeToCredits(); break;
			case "market": UIController.Instance.ChangeModeToMarket(); break;
			case "revive":
				if (!Shown(scene.HoldDeath.gameObject)) return;
				scene.HoldDeath.Revive();
				break;
			case "skip":
				if (!Shown(scene.HoldDeath.gameObject)) return;
				scene.HoldDeath.Skip();
				break;
			case "holdmarket":
				if (!Shown(scene.HoldDeath.gameObject)) return;
				scene.HoldDeath.OpenMarket();
				break;
			case "sound": OptionsManager.Instance.SoundOn = words[1] == "on"; break;
			case "achievements": AchivementController.Instance.OnAchievementClick(); break;
			case "leaderboard": AchivementController.Instance.OnLeaderboardClick(); break;
			case "link": scene.Link.LinkToOpen = IngameScene.CREDITS_LINK; break;
			case "char":
				if (!Shown(scene.Shop)) return;
				PlayerController.Instance.PlayerIndex = (PLAYER_CHAR)Enum.Parse(typeof(PLAYER_CHAR), words[1], true);
				break;
			case "buy":
				if (!Shown(scene.Shop) || PlayerController.Instance.PlayerScript.ShoppingPlayer == null)
				{
					Console.WriteLine("preview a character first: char NAME");
					return;
				}
				Console.WriteLine("buy: " + PlayerController.Instance.PlayerScript.ShoppingPlayer.Buy());
				UIController.Instance.RefreshPanels();
				break;
			case "wait":
				Frames((int)Math.Round(Number(words[1]) / FRAME));
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		Frames(3);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static bool Shown(GameObject button)
	{
		if (!button.activeInHierarchy)
		{
			Console.WriteLine("that button is not on the screen");
		}
		return button.activeInHierarchy;
	}

	/// <summary>
	/// The mode, each shown screen with what is on it, the tower from top to bottom with balconies,
	/// pick-ups and the character, and the effects on show.
	/// </summary>
	public static string Render()
	{
		StringBuilder s = new StringBuilder();
		IngameScene scene = IngameScene.Current;
		s.AppendLine("== " + ModeController.Instance.CurrentMode + " ==");
		foreach (GameObject screen in scene.Screens)
		{
			if (screen.activeInHierarchy)
			{
				List<string> items = new List<string>();
				foreach (Transform item in screen.transform.GetComponentsInChildren<Transform>())
				{
					if (item != screen.transform)
					{
						items.Add(Item(item.gameObject));
					}
				}
				s.AppendLine(("[" + screen.name + "] " + string.Join(" | ", items.FindAll(x => x != null))).TrimEnd());
			}
		}
		s.AppendLine("tower (theme " + RandomnessController.Instance.mThemePrefabIndex + "):");
		List<Fragment> frags = FragmentController.Instance.mFraglist;
		for (int i = frags.Count - 1; i >= 0; i--)
		{
			string[] sides = { "", "" };
			foreach (Collider2D c in frags[i].GetComponentsInChildren<Collider2D>())
			{
				sides[c.transform.position.x < frags[i].transform.position.x ? 0 : 1] = c.gameObject.tag;
			}
			PlayerController player = PlayerController.Instance;
			if (i == 0 && player.mPlayerObject != null)
			{
				sides[(int)player.mPlayerSide] = "*" + player.PlayerScript.PlayerType.ToString().Substring(5) + "*";
			}
			s.AppendLine(string.Format("  {0,2} {1,10} |####| {2,-10}", i + 1, sides[0], sides[1]));
		}
		List<string> effects = new List<string>();
		if (scene.Explosions.Exists(x => x.activeInHierarchy))
		{
			effects.Add("explosion");
		}
		if (UnityEngine.Object.FindObjectsOfType<CFX_AutoDestructShuriken>().Length > 0)
		{
			effects.Add("die particle");
		}
		effects.Add("audio " + (AudioListener.volume > 0 ? "on" : "off"));
		s.Append(string.Join(", ", effects));
		return s.ToString();
	}

	static string Item(GameObject item)
	{
		Renderer renderer = item.GetComponent<Renderer>();
		if (renderer != null && !renderer.enabled)
		{
			return null;
		}
		if (item.GetComponent<Text>() != null)
		{
			return item.name + ": " + item.GetComponent<Text>().text;
		}
		if (item.GetComponent<TextMesh>() != null)
		{
			return item.name + ": " + item.GetComponent<TextMesh>().text;
		}
		if (item.GetComponent<Slider>() != null)
		{
			return item.name + ": " + item.GetComponent<Slider>().value.ToString("0.00", CultureInfo.InvariantCulture);
		}
		return item.name;
	}
}
