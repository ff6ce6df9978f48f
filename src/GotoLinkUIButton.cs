/*
 * Setting LinkToOpen stores a URL and opens it at once; OpenLink opens the stored URL again.
 */
using UnityEngine;

public class GotoLinkUIButton : MonoBehaviour 
{	
	private string _linkToOpen = string.Empty;
	public string LinkToOpen
	{
		set
		{
			_linkToOpen = value;
			OpenLink();
		}
	}

    public void OpenLink()
    {
        Application.OpenURL (_linkToOpen);
    }
}
