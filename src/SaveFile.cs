/*
 * Component holding a long score behind a property; Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SaveFile : MonoBehaviour 
{
	private long _score;
	
	[SerializeField]
	public long Score
	{
		get{return _score;}
		set{_score = value;}
	}
	
	// Use this for initialization
	void Start () 
	{}
}
