/// <summary>
/// Something that shows values and can be told to show them afresh.
/// </summary>
public interface IRefreshable
{
	void Refresh();
}
