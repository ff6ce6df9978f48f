/// <summary>
/// Scene name constants for the splash and in-game scenes.
/// </summary>
public static class NoobConstants
{
	public const string SCENE_SPLASH = "Splash";
	public const string SCENE_INGAME = "Ingame";
}
