/*
 * On start, puts every renderer on this object and its active children onto the configured sorting
 * layer and order.
 */
using UnityEngine;

public class SortLayerFix : MonoBehaviour 
{
	public int SortOrder = 0;
	public string SortingLayer = "Foreground";
		
	// Use this for initialization
	void Start () 
	{
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		
		foreach(Renderer ren in renders) 
		{
			ren.sortingLayerName = SortingLayer;
			ren.sortingOrder = SortOrder;
		}
	}
}
