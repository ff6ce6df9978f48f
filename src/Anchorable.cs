/*
 * Marks an object for placement by AnchorController. GlobalAnchor picks the screen point,
 * LocalAnchor picks the point on the object's own bounds, and Margin adds a world-space shift.
 */
using UnityEngine;
public class Anchorable : MonoBehaviour {
    public ANCHOR_POS GlobalAnchor = ANCHOR_POS.ANCHOR_MIDDLE_CENTER;
    public ANCHOR_POS LocalAnchor = ANCHOR_POS.ANCHOR_MIDDLE_CENTER;
    public Vector3 Margin = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}
    public void Place(Vector3 pos)
    {
        transform.position = pos;
    }
    public void AddMeToController()
    {
        // Instance is null until a controller's Awake or Setup has run, so registration is refused
        // with an error.
        if(AnchorController.Instance == null)
        {
            Debug.LogError("Please click on Setup button on the controller first to use this script in Editor");
            return;
        }
        if(AnchorController.Instance.AddToController(this))
        {
            Debug.Log("Added to controller");
        }
        else
        {
            Debug.LogWarning("The object is already added to the controller.");
        }
    }
    public void RefreshPos()
    {
        AnchorController.Instance.RefreshMe(this);
    }
}
