/*
 * Sizes an orthographic camera so half its view width equals TargetWidthInUnit, or half the
 * background renderer's width when one is set. It then re-places the anchored objects. Start
 * resizes only once SetupCamera has found a camera.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    public Camera TargetCamera;
    public Renderer BackgroundRenderer;
    float PerOrthoUnitSize;
    public float TargetWidthInUnit = 3.851081f;
    public float PerUnitOrthoSize
    {
        get
        {
            // Returns 1/aspect, or 0 before SetupUnits has stored an aspect, which makes the size
            // change zero.
            if(PerOrthoUnitSize != 0)
            {
                return 1.0f / PerOrthoUnitSize;
            }
            else
            {
                return 0;
            }
            
        }
    }
	// Use this for initialization
	void Start () {
        if(SetupCamera())
        {
            RefreshCamera();
        }
	}
    /// <summary>
    /// Uses the assigned camera, else one on this object, else Camera.main. It returns false only
    /// if none exists.
    /// </summary>
    public bool SetupCamera()
    {
        if(TargetCamera == null)
        {
            TargetCamera = GetComponent<Camera>();
            if(TargetCamera == null)
            {
                TargetCamera = Camera.main;
                if(TargetCamera == null)
                {
                    Debug.LogError("Target Camera is not Setup properly.");
                    return false;
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return true;
            }

        }
        else
        {
            return true;
        }
       
    }
    void SetupUnits()
    {
        PerOrthoUnitSize = TargetCamera.aspect;
        if(BackgroundRenderer != null)
        {
            TargetWidthInUnit = BackgroundRenderer.bounds.size.x/2;
        }
        
    }
    public void RefreshCamera()
    {
        SetupUnits();
        // With aspect 1.5 and size 5 the half width is 7.5. The -3.648919 difference divided by
        // 1.5 lowers the size to 2.567387, whose half width is 3.851081.
        float currentWidthOrthoSize = TargetCamera.orthographicSize * PerOrthoUnitSize;
        float DifferenceInOrtho = TargetWidthInUnit - currentWidthOrthoSize;

        TargetCamera.orthographicSize += (PerUnitOrthoSize * DifferenceInOrtho);
        // The screen edges have moved, so the anchors are recomputed.
        if(AnchorController.Instance != null)
        {
            AnchorController.Instance.RefreshPos();
        }

    }
}
