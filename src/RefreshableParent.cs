/// <summary>
/// Base class so that components showing values can be refreshed through IRefreshable.
/// </summary>
public abstract class RefreshableParent : UnityEngine.MonoBehaviour, IRefreshable
{
    public abstract void Refresh();

    // Shows fresh values each time its screen is shown.
    void OnEnable()
    {
        Refresh();
    }
}
