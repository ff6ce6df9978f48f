/// <summary>
/// Contract for objects that register with a controller and react to game mode changes.
/// </summary>
public interface ModeListener 
{
	void AddMeToController();
	void OnModeChange (MODE newMode);
	bool IsPlayableInMode (MODE mode);
}
