/*
 * Checks screen layout and small helper behaviours on a freshly reset engine, mostly building only
 * the objects under test instead of launching the game. Inactive lets a test add components and
 * set their fields before activation, because AddComponent on an active object sends Awake and
 * OnEnable at once. Time moves forward either through Engine.Step with a given delta or through
 * Program.Frames with a count of frames.
 */
using UnityEngine;
using Xunit;

public class LayoutTests
{
	static GameObject Inactive(string name)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	static Camera MainCamera()
	{
		// The tag is the one Unity's Camera.main looks for.
		GameObject obj = new GameObject("Main Camera");
		obj.tag = "MainCamera";
		obj.transform.position = new Vector3(0, 0, -10);
		return obj.AddComponent<Camera>();
	}

	static Sprite Blank(float width, float height, float pixelsPerUnit)
	{
		// The pivot is at the centre. At a given number of pixels per unit, 600 by 1000 pixels at
		// 100 gives a sprite of 6 by 10 units.
		return Sprite.Create(new Texture2D((int)width, (int)height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
	}

	[Fact]
	public void CameraFitsTheWidthAndTapHintsSitInTheBottomCorners()
	{
		IngameScene scene = Game.Launch();
		Camera camera = Camera.main;
		// The orthographic size times the aspect is half the visible width, so this asserts a
		// half-width of 3.851081 units.
		Assert.Equal(3.851081f / camera.aspect, camera.orthographicSize, 4);
		// Screen point (0, 0) is the bottom-left corner, and each hint is expected half a unit in
		// from it. The mirrored x of the second hint holds only with the camera centred on x 0.
		Vector3 corner = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Assert.Equal(corner.x + 0.5f, scene.TapHints[0].transform.position.x, 4);
		Assert.Equal(corner.y + 0.5f, scene.TapHints[0].transform.position.y, 4);
		Assert.Equal(-corner.x - 0.5f, scene.TapHints[1].transform.position.x, 4);
	}

	[Fact]
	public void CameraFitsTheBackgroundsHalfWidthWhenOneIsSet()
	{
		Engine.Reset();
		Camera camera = MainCamera();
		// The camera is deactivated so that the script's background is set before Awake and
		// OnEnable run on activation.
		camera.gameObject.SetActive(false);
		GameObject background = new GameObject("Background");
		background.AddComponent<SpriteRenderer>().sprite = Blank(600, 1000, 100);
		camera.gameObject.AddComponent<CameraScript>().BackgroundRenderer = background.GetComponent<SpriteRenderer>();
		camera.gameObject.SetActive(true);
		Engine.Step(0.1f);
		// Traced: the 6-unit-wide background has a half-width of 3, so the size must be 3 divided
		// by the aspect.
		Assert.Equal(3f / camera.aspect, camera.orthographicSize, 4);
	}

	[Fact]
	public void EachAnchorPlacesTheRendererEdgeOnTheScreenPointWithTheMargin()
	{
		Engine.Reset();
		Camera camera = MainCamera();
		float w = camera.orthographicSize * camera.aspect;
		float h = camera.orthographicSize;
		AnchorController controller = new GameObject("Anchors").AddComponent<AnchorController>();
		GameObject obj = new GameObject("Anchored");
		obj.AddComponent<SpriteRenderer>().sprite = Blank(200, 100, 100);
		Anchorable anchored = obj.AddComponent<Anchorable>();
		anchored.Margin = new Vector3(0.1f, 0.2f, 0);
		foreach (ANCHOR_POS pos in System.Enum.GetValues(typeof(ANCHOR_POS)))
		{
			anchored.GlobalAnchor = pos;
			anchored.LocalAnchor = pos;
			controller.RefreshMe(anchored);
			// Assumes that the enum runs in columns of three. A value divided by 3, minus 1, gives
			// -1, 0 or 1 for left, centre or right; 1 minus the remainder gives 1, 0 or -1 for
			// top, middle or bottom.
			int column = (int)pos / 3 - 1;
			int row = 1 - (int)pos % 3;
			// The sprite is 2 by 1 units, so its centre sits 1 and 0.5 in from the matching screen
			// edge. The margin is added unmirrored: value 8 gives x = w - 1 + 0.1 and y = -(h -
			// 0.5) + 0.2.
			Assert.Equal(column * (w - 1) + 0.1f, obj.transform.position.x, 4);
			Assert.Equal(row * (h - 0.5f) + 0.2f, obj.transform.position.y, 4);
		}
	}

	[Fact]
	public void AnchorableAddsOnceAfterSetupAndAsksForSetupFirst()
	{
		Engine.Reset();
		GameObject editor = Inactive("Editor");
		AnchorController controller = editor.AddComponent<AnchorController>();
		Anchorable anchored = editor.AddComponent<Anchorable>();
		// Output with true reads the error stream that the log goes to.
		Assert.Contains("[error] Please click on Setup button", Game.Output(anchored.AddMeToController, true));
		controller.Setup();
		string log = Game.Output(() =>
		{
			anchored.AddMeToController();
			anchored.AddMeToController();
		}, true);
		Assert.Contains("[log] Added to controller\n[warning] The object is already added", log);
		// The second call only warns, so the controller still holds one object.
		Assert.Single(controller.AnchorObjects);
	}

	[Fact]
	public void ProgressBarShowsItsFractionOfTheSpriteWidth()
	{
		Engine.Reset();
		NoobProgressBar bar = new GameObject("Bar").AddComponent<NoobProgressBar>();
		bar.spriteRendr = bar.gameObject.AddComponent<SpriteRenderer>();
		bar.fullSprite = Sprite.Create(new Texture2D(512, 256), new Rect(100, 60, 300, 40), new Vector2(0.5f, 0.5f), 200);
		bar.Progress = 0.25f;
		// Traced: a quarter of the 300-pixel width is 75, and x, y and height stay as they were.
		Assert.Equal(new Rect(100, 60, 75, 40), bar.spriteRendr.sprite.textureRect);
	}

	[Fact]
	public void TimedDisablerHidesAfterEachEnableAndTimedDestroyerDestroys()
	{
		Engine.Reset();
		GameObject shown = Inactive("Shown");
		shown.AddComponent<TimedDisabler>().Timeout = 0.5f;
		shown.SetActive(true);
		// Relies on 24 frames falling short of the 0.5-second timeout and 36 frames passing it.
		Program.Frames(24);
		Assert.True(shown.activeSelf);
		Program.Frames(12);
		Assert.False(shown.activeSelf);
		// Enabling again restarts the timeout, so the object hides after every enable, not only
		// the first.
		shown.SetActive(true);
		Program.Frames(36);
		Assert.False(shown.activeSelf);

		GameObject doomed = new GameObject("Doomed");
		doomed.AddComponent<TimedDestroyer>().Timeout = 0.5f;
		Program.Frames(36);
		// A destroyed object compares equal to null.
		Assert.True(doomed == null);
	}

	[Fact]
	public void ParticleHelpersDestroyOrDeactivateWhenDoneAndRestartEmission()
	{
		Engine.Reset();
		GameObject reused = Inactive("Reused");
		reused.AddComponent<ParticleSystem>().duration = 0.2f;
		reused.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		reused.SetActive(true);
		Program.Frames(36);
		Assert.False(reused.activeSelf);
		// After the 0.2-second duration, the object is only deactivated and not destroyed.
		Assert.True(reused != null);

		GameObject held = new GameObject("Held");
		ParticleSystem child = new GameObject("Child").AddComponent<ParticleSystem>();
		child.transform.parent = held.transform;
		held.AddComponent<CFX_ShurikenThreadFix>();
		Assert.False(child.enableEmission);
		Engine.Step(0.01f);
		// Emission is off right after the fix is added and back on after one step.
		Assert.True(child.enableEmission);

		GameObject parent = new GameObject("Parent");
		parent.AddComponent<CFX_AutodestructWhenNoChildren>();
		// The same particle object is moved under the new parent. The parent lives while it has a
		// child and goes within two frames of that child's destruction.
		child.transform.parent = parent.transform;
		Program.Frames(2);
		Assert.True(parent != null);
		Object.Destroy(child.gameObject);
		Program.Frames(2);
		Assert.True(parent == null);
	}

	[Fact]
	public void RotatorsTurnBySpeedTimesTimeAndRandomDirStaysWithinItsRange()
	{
		Engine.Reset();
		GameObject spinner = new GameObject("Spinner");
		spinner.AddComponent<CFX2_AutoRotate>();
		Camera camera = MainCamera();
		CFX_Demo_RotateCamera orbit = camera.gameObject.AddComponent<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = spinner.transform;
		Engine.Step(0.5f);
		Engine.Step(0.5f);
		// Two half-second steps make one second, so 40 degrees about y means the rotation speed is
		// 40 degrees per second.
		Assert.Equal(40f, spinner.transform.eulerAngles.y, 4);
		Assert.Equal(30f, camera.transform.eulerAngles.y, 4);
		Vector3 p = camera.transform.position;
		// The camera starts 10 units from the spinner. A 30-degree orbit gives |x| = 10 × sin 30°
		// = 5, and the distance in the x-z plane stays 10.
		Assert.Equal(5f, System.Math.Abs(p.x), 4);
		Assert.Equal(10f, (float)System.Math.Sqrt(p.x * p.x + p.z * p.z), 4);

		GameObject turned = Inactive("Turned");
		CFX_Demo_RandomDir dir = turned.AddComponent<CFX_Demo_RandomDir>();
		dir.min = new Vector3(10, 20, 30);
		dir.max = new Vector3(11, 21, 31);
		// Activating after setting min and max lets the random angles, each checked within its
		// range, come from them.
		turned.SetActive(true);
		Vector3 e = turned.transform.eulerAngles;
		Assert.True(e.x >= 10 && e.x <= 11 && e.y >= 20 && e.y <= 21 && e.z >= 30 && e.z <= 31);
	}

	[Fact]
	public void SortLayerFixSetsLayerAndOrderOnChildRenderers()
	{
		Engine.Reset();
		GameObject parent = new GameObject("Parent");
		SpriteRenderer child = new GameObject("Child").AddComponent<SpriteRenderer>();
		child.transform.parent = parent.transform;
		// The fix is added after the child is parented, so one step is expected to give the child
		// renderer the Foreground layer and order 3.
		parent.AddComponent<SortLayerFix>().SortOrder = 3;
		Engine.Step(0.1f);
		Assert.Equal("Foreground", child.sortingLayerName);
		Assert.Equal(3, child.sortingOrder);
	}
}
