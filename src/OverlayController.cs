using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one overlay at a time over the current screen: the market, or a notification text.
/// </summary>
public class OverlayController : MonoBehaviour
{
    public GameObject MarketOverlay;
    public GameObject NotificationOverlay;
    public Text NotificationText;

    private static OverlayController _instance = null;
    public static OverlayController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowMarket()
    {
        Show(OverlayType.Market);
    }

    public void ShowNotification(string message)
    {
        NotificationText.text = message;
        Show(OverlayType.Notification);
    }

    public bool CheckMarketVisibility()
    {
        return MarketOverlay.activeSelf;
    }

    /// <summary>
    /// Back hides a shown overlay and is used up by it; with none shown it is left for the screen.
    /// </summary>
    public bool CheckOnBackPressed()
    {
        if (!MarketOverlay.activeSelf && !NotificationOverlay.activeSelf)
        {
            return false;
        }
        MarketOverlay.SetActive(false);
        NotificationOverlay.SetActive(false);
        return true;
    }

    private void Show(OverlayType type)
    {
        MarketOverlay.SetActive(type == OverlayType.Market);
        NotificationOverlay.SetActive(type == OverlayType.Notification);
    }
}
