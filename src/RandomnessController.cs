/*
 * Holds the prefab lists plus two indices, one choosing the player prefab and one choosing the
 * theme, and creates players, fragments, platforms and backgrounds from them. The theme index
 * selects the same position in every themed list, and RandomizeTheme draws it from the background
 * count, so each themed list needs at least as many entries as mBGPrefabs. ChangePlayerIndex
 * stores the chosen player index in PlayerPrefs under PlayerController's key, where reset and
 * revive read it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomnessController : BaseController {

	private static RandomnessController _instance = null;
	public static RandomnessController Instance{ get {return _instance;} }

	public GameObject CoinPrefab;
	public GameObject DiamondPrefab;
	public List<GameObject> mPlayerPrefabs = new List<GameObject>();
	public List<GameObject> WindowsFragmentPrefabs = new List<GameObject>();
	public List<GameObject> NoWindowsFragmentPrefabs = new List<GameObject>();
	public List<GameObject> PlatformPrefabs = new List<GameObject>();
	public List<GameObject> ExplosionObjects = new List<GameObject>();
	public List<GameObject> mBGPrefabs = new List<GameObject> ();

	public int mPlayerPrefabIndex;
	public int mThemePrefabIndex;

	void Awake(){
		_instance = this;
	}

	void Start () {
		InGameController.Instance.AddController (this);
	}

	/// <summary>
	/// Both overloads build from mPlayerPrefabIndex; this one takes a placement, the other uses the
	/// origin with no rotation.
	/// </summary>
	public GameObject InstantiatePlayer(Vector3 pos, Quaternion rotation){
		return Instantiate (mPlayerPrefabs[mPlayerPrefabIndex], pos, rotation) as GameObject;
	}// InstantiatePlayer

	public GameObject InstantiatePlayer(){
		return Instantiate (mPlayerPrefabs[mPlayerPrefabIndex], Vector3.zero, Quaternion.identity) as GameObject;
	}// InstantiatePlayer	

	/// <summary>
	/// Returns the theme's explosion prefab itself; nothing is instantiated here.
	/// </summary>
	public GameObject GetExplosion(){
		return ExplosionObjects [mThemePrefabIndex];
	}// GetExplosion

	/// <summary>
	/// Sorts the six fragment types into window and no-window families; a type outside them returns
	/// null. The type is passed on to Fragment.Init on the new instance.
	/// </summary>
	public GameObject InstantiateNextFragment(FRAG_TYPE type, Vector3 pos, Quaternion rotation){
		bool isWindow = false;
		bool isNoWindow = false;
		switch (type) {
		case FRAG_TYPE.FRAG_BLANK:
			isWindow = true;
			break;
		case FRAG_TYPE.FRAG_LEFT:
			isWindow = true;
			break;

		case FRAG_TYPE.FRAG_RIGHT:
			isWindow = true;
			break;

		case FRAG_TYPE.FRAG_LEFT_NO_WINDOW:
			isNoWindow = true;
			break;
		case FRAG_TYPE.FRAG_RIGHT_NO_WINDOW:
			isNoWindow = true;
			break;

		case FRAG_TYPE.FRAG_BLANK_NO_WINDOW:
			isNoWindow = true;
			break;
		}
		if (isWindow)
			return InstantiateWindowFragment (type, pos, rotation);
		else if (isNoWindow)
			return InstantiateNoWindowFragment (type, pos, rotation);
		return null;
	}// InstantiateNextFragment

	// randomize theme 
	public void RandomizeTheme(){
		// Random.Range with int bounds excludes the maximum, so three backgrounds give an index of
		// 0, 1 or 2.
		mThemePrefabIndex = Random.Range(0, mBGPrefabs.Count);
	}// RandomizeTheme

	/// <summary>
	/// The enum's integer value is used directly as the position in mPlayerPrefabs.
	/// </summary>
	public void ChangePlayerIndex(PLAYER_CHAR character){
		mPlayerPrefabIndex = (int)character;
		PlayerPrefs.SetInt (PlayerController.PLAYER_KEY, mPlayerPrefabIndex);
	}// ChangePlayer

	// randomize player index
	public void RandomizePlayer(){
		// Unlike ChangePlayerIndex, the random pick is not saved to PlayerPrefs.
		mPlayerPrefabIndex = Random.Range (0, mPlayerPrefabs.Count);
	}// RandomizePlayer

	public PICKUP_TYPE GetRandomPickup(){
		// Draws from 0 to 199; only 7 yields a diamond, a 1 in 200 chance.
		int value = Random.Range (0, 200);

		switch (value) {
		case 7:
			return PICKUP_TYPE.Diamond;

		default:
			return PICKUP_TYPE.Coin;
		}
	}// GetRandomPickup

	public GameObject InstantiateWindowFragment(FRAG_TYPE type, Vector3 pos, Quaternion rotation){
		GameObject frag = Instantiate (WindowsFragmentPrefabs[mThemePrefabIndex], pos, rotation) as GameObject;
		frag.GetComponent<Fragment> ().Init (type);
		return frag;
	}// InstantiateWindowFragment

	public GameObject InstantiateNoWindowFragment(FRAG_TYPE type, Vector3 pos, Quaternion rotation){
		GameObject frag = Instantiate (NoWindowsFragmentPrefabs[mThemePrefabIndex], pos, rotation) as GameObject;
		frag.GetComponent<Fragment> ().Init (type);
		return frag;
	}

	public GameObject InstantiatePlatform(Vector3 pos, Quaternion rotation){
		return Instantiate (PlatformPrefabs[mThemePrefabIndex], pos, rotation) as GameObject;
	}

	public GameObject InstantiateBG(Vector3 pos, Quaternion rotation){
		return Instantiate (mBGPrefabs[mThemePrefabIndex], pos, rotation) as GameObject;
	}

	/// <summary>
	/// Indexes by the given character, leaving mPlayerPrefabIndex unchanged.
	/// </summary>
	public GameObject GetPlayer(PLAYER_CHAR character){
		return Instantiate (mPlayerPrefabs[(int)character], Vector3.zero, Quaternion.identity) as GameObject;
	}// GetPlayer

}// class_
