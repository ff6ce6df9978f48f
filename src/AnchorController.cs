/*
 * Pins registered Anchorable objects to points on the main camera's view. Instance is set in Awake
 * or by Setup, and objects register through AddToController. RefreshPos then runs RefreshMe on
 * each one. RefreshMe adds the screen point from GetAnchorPos, the object's Margin and an offset
 * from its renderer bounds, and passes the sum to Anchorable.Place. Start does one pass, and the
 * camera script repeats it after resizing the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnchorController : MonoBehaviour {
    public List<Anchorable> AnchorObjects = new List<Anchorable>();
    /// <summary>
    /// Stays null until a controller's Awake or Setup has run.
    /// </summary>
    static AnchorController _instance = null;
    public static AnchorController Instance
    {
        get
        {
            return _instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }
	void Start () {
        RefreshPos();
	}
    public void Setup()
    {
        
        _instance = this;
        Debug.Log("AnchorController Setup is successful");
    }
    public void RefreshPos()
    {
        
        foreach (Anchorable an in AnchorObjects)
        {
            RefreshMe(an);
        }
    }
    /// <summary>
    /// Refuses duplicates by returning false, so each object is placed once per pass.
    /// </summary>
    public bool AddToController(Anchorable anchoreObject)
    { 
        if(AnchorObjects.Contains(anchoreObject))
        {
            return false;
        }
        else
        {
            
            AnchorObjects.Add(anchoreObject);
            return true;
        }
    }
    public void RefreshMe(Anchorable anchoreObject)
    {
        Vector3 anch = Vector3.zero;
        Vector3 rendererRecSize = Vector3.zero;
         Vector3 localTopLeftPos = Vector3.zero;
         Vector3 localBottomRightPos = Vector3.zero;
        // With no Renderer the offsets stay zero and the pivot sits on the anchor. The bounds are
        // in world space, so the object's scale counts.
        if(anchoreObject.GetComponent<Renderer>() != null)
        {
            rendererRecSize = anchoreObject.GetComponent<Renderer>().bounds.size;
            // These half-size offsets pull the object inward. A 2x1 renderer gives (1,-0.5) for
            // left-top, so its corner, not its centre, meets the screen corner.
            localTopLeftPos = new Vector3(rendererRecSize.x / 2, -rendererRecSize.y / 2,0);
            localBottomRightPos = new Vector3((-rendererRecSize.x / 2), rendererRecSize.y / 2,0f);
        }
    
        switch (anchoreObject.LocalAnchor)
        {
            case ANCHOR_POS.ANCHOR_LEFT_TOP:
                  anch = localTopLeftPos;
                break;

            case ANCHOR_POS.ANCHOR_LEFT_CENTER:
                anch = new Vector3(localTopLeftPos.x, 0, 0);
                break;
            case ANCHOR_POS.ANCHOR_LEFT_BOTTOM:
                anch = new Vector3(localTopLeftPos.x, localBottomRightPos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_TOP:
                anch = new Vector3(0, localTopLeftPos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_CENTER:
                anch = Vector3.zero;
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_BOTTOM:
                anch = new Vector3(0, localBottomRightPos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_TOP:
                anch = new Vector3(localBottomRightPos.x, localTopLeftPos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_CENTER:
                anch = new Vector3(localBottomRightPos.x,0, 0);
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_BOTTOM:
                anch = localBottomRightPos;
                break;
        }
        // For example, anchor (-8.89,5,0), Margin (0.2,-0.2,0) and offset (1,-0.5,0) place the
        // pivot at (-7.69,4.3,0).
        anchoreObject.Place(GetAnchorPos(anchoreObject.GlobalAnchor) + anchoreObject.Margin + anch);
    }
    public Vector3 GetAnchorPos(ANCHOR_POS anchorPosition)
    {
        Vector3 vret = new Vector3(0,0,0);
        // Pixel (0,0) is the bottom-left corner, and negating it mirrors the point through the
        // world origin. The corners and centre lines are right only while the camera is centred on
        // x=0, y=0. An orthographic camera at the origin with size 5 and a 16:9 view gives
        // (-8.89,-5) and (8.89,5).
        Vector3 botLpos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
        Vector3 topRpos = botLpos * -1.0f;
        // Anchors lie on z=0, so only Margin sets the depth.
        botLpos = new Vector3(botLpos.x, botLpos.y, 0);
        topRpos = new Vector3(topRpos.x, topRpos.y, 0);
        Vector3 botRpos = new Vector3(topRpos.x, botLpos.y, 0);
        Vector3 topLpos = new Vector3(botLpos.x, topRpos.y, 0);

        switch (anchorPosition)
        {
            case ANCHOR_POS.ANCHOR_LEFT_TOP:
                vret = topLpos;
                break;
            case ANCHOR_POS.ANCHOR_LEFT_CENTER:
                vret = new Vector3(topLpos.x, 0, 0);
                break;
            case ANCHOR_POS.ANCHOR_LEFT_BOTTOM:
                vret = botLpos;
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_TOP:
                vret = new Vector3(0, topLpos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_CENTER:
                vret = Vector3.zero;
                break;
            case ANCHOR_POS.ANCHOR_MIDDLE_BOTTOM:
                vret = new Vector3(0, botRpos.y, 0);
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_TOP:
                vret = topRpos;
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_CENTER:
                vret = new Vector3(botRpos.x, 0, 0);
                break;
            case ANCHOR_POS.ANCHOR_RIGHT_BOTTOM:
                vret = botRpos;
                break;
            // Unlisted values return the origin.
            default:
                break;
        }

        return vret;
    }   

}
