// Stand-in for the ad service: with no ad network an ad is never shown, takes no back press, and no
// reward ad is ready.
public class AdController
{
	private static readonly AdController _instance = new AdController();
	public static AdController Instance
	{
		get { return _instance; }
	}

	public bool CheckIfAdIsVisible()
	{
		return false;
	}

	public bool CheckOnBackPressed()
	{
		return false;
	}

	public bool IsRewardAdAvailable()
	{
		return false;
	}
}
