using UnityEngine;

public class GotoLinkUIButton : MonoBehaviour 
{	
	private string _linkTopOpen = string.Empty;
	/// <summary>
	/// Write-only. Setting it opens the link straight away.
	/// </summary>
	public string LinkToOpen
	{
		set
		{
			_linkTopOpen = value;
			OpenLink();
		}
	}

    public void OpenLink()
    {
        Application.OpenURL (_linkTopOpen);
    }
}
