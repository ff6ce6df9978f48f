/*
 * Turns left/right arrow presses, mouse clicks and single touches into strikes on one of two
 * sides, moving the spawned player object to the matching anchor transform and playing the strike
 * animation. Each strike feeds ProgressController at once and leaves a pending fragment hit that
 * the next Update passing the mode and ad checks delivers to FragmentController. The player object
 * is rebuilt from the character index stored in PlayerPrefs on reset and revive, and swapped when
 * PlayerIndex is set. Mode changes decide whether the player's collider is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerController : BaseController {

	public const string PLAYER_KEY = "PLAYER_KEY";
	private PLAYER_CHAR _playerIndex;

	public enum PLAYER_SIDE{
		SIDE_LEFT = 0,
		SIDE_RIGHT = 1
	}
	/// <summary>
	/// Assigned in Awake, so Instance is null for any caller that runs earlier.
	/// </summary>
	private static PlayerController _instance = null;
	public Animator mAnimator;
	public PLAYER_SIDE mPlayerSide;
	public Transform Pos_Left;
	public Transform Pos_Right;

	public GameObject mPlayerObject;
	public GameObject mDieParticle;
	public static PlayerController Instance{ get {return _instance;} }

	/// <summary>
	/// Set by Hit during one Update and consumed at the top of a later one, so the fragment hit
	/// uses the side stored in mPlayerSide by that strike.
	/// </summary>
	private bool isHit;
	/// <summary>
	/// Starts true; OnModeChange updates it and ChangeTransform reapplies it to every freshly
	/// created player object.
	/// </summary>
	private bool _isColliderOn = true;
	public NoobPlayer PlayerScript{
		get{
			if (mPlayerObject == null)
				return null;
			return mPlayerObject.GetComponent<NoobPlayer> ();
		}
	}

	void Awake(){
		_instance = this;
	}

	/// <summary>
	/// Setting rebuilds the player through ChangePlayer; reset and revive write the backing field
	/// directly and bypass that rebuild.
	/// </summary>
	public PLAYER_CHAR PlayerIndex{
		get{ 
			return _playerIndex;
		}
		set{
			_playerIndex = value;
			ChangePlayer (_playerIndex);
		}
	}
	// Use this for initialization
	void Start () {
		InGameController.Instance.AddController (this);
		Reset ();
	}

	/// <summary>
	/// Needs mPlayerObject to exist, since it moves that object's transform; mPlayerSide records
	/// the side last moved to.
	/// </summary>
	private void ChangeTransform(PLAYER_SIDE side)
	{
		Transform refTrans;

		switch (side) {
		case PLAYER_SIDE.SIDE_LEFT:
			refTrans = Pos_Left;
			break;
			
		case PLAYER_SIDE.SIDE_RIGHT:
			refTrans = Pos_Right;
			break;

		// An unknown side leaves position, rotation and mPlayerSide unchanged.
		default:
			return;
		}	

		mPlayerObject.transform.position = refTrans.position;
		mPlayerObject.transform.rotation = refTrans.rotation;

		mPlayerSide = side;
		mPlayerObject.GetComponent<Collider2D> ().enabled = _isColliderOn;
	}// ChangeTransform

	// Update is called once per frame
	void Update () {
		if (!IsPlayableInMode (ModeController.Instance.CurrentMode))
			return;

		if (AdController.Instance.CheckIfAdIsVisible ()) {
			return;	
		}
		if (isHit) {
			
			isHit = false;
			FragmentController.Instance.Hit (mPlayerSide);

		}


		bool pressLeft = false;
		bool pressRight = false;
		bool touchLeft = false;
		bool touchRight = false;
		bool tapLeft = false;
		bool tapRight = false;

		pressLeft = Input.GetKeyDown (KeyCode.LeftArrow);
		pressRight = Input.GetKeyDown (KeyCode.RightArrow);

		// Only a lone finger in its Began phase counts; two or more simultaneous touches set no
		// tap.
		if (Input.touchCount == 1) {
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				// Screen.width / 2 is integer division; with width 1080 the split is at 540, and a
				// touch exactly at x = 540 selects neither side.
				if (touch.position.x < Screen.width / 2) {
					tapLeft = true;
					tapRight = false;
				} else if (touch.position.x > Screen.width / 2) {
					tapRight = true;
					tapLeft = false;
				}

				// The top fifth never strikes: with height 1920, touches above y = 1536 clear both
				// flags.
				if (touch.position.y > Screen.height*4f/5f) {
					tapRight = false;
					tapLeft = false;
				}

			}
		}


		if (Input.GetMouseButtonDown (0)) {
			if (Input.mousePosition.x < Screen.width / 2) {
				touchLeft = true;
				touchRight = false;
			} else if (Input.mousePosition.x > Screen.width / 2) {
				touchRight = true;
				touchLeft = false;
			}

			if (Input.mousePosition.y > Screen.height*4f/5f) {
				touchRight = false;
				touchLeft = false;
			}

		}

		// Input is already read but discarded while paused or dead; releasing Escape then reloads
		// the current scene.
		if (IsPause || IsDead) {
			if (Input.GetKeyUp(KeyCode.Escape))
			   	Application.LoadLevel(Application.loadedLevel);
			return;
		}




		// Left is checked first, so it wins when both sides register in the same frame. With no
		// input the animator returns to state 0, set only when it differs.
		if (pressLeft || touchLeft|| tapLeft) {
			Hit (PLAYER_SIDE.SIDE_LEFT);

		} else if (pressRight || touchRight || tapRight) {
			Hit (PLAYER_SIDE.SIDE_RIGHT);

		} else {
			if (mAnimator.GetInteger ("state") != 0)
				mAnimator.SetInteger ("state", 0);
		}
	}// Update

	/// <summary>
	/// Both sides use animator state 1; the side shows only through ChangeTransform. The transform
	/// is changed before isHit is set, so mPlayerSide holds this strike's side when the pending hit
	/// is delivered.
	/// </summary>
	private void Hit(PLAYER_SIDE side)
	{
		if (IsDead || IsHoldDead)
			return;
		
		switch (side) {
		case PLAYER_SIDE.SIDE_LEFT:
			mAnimator.SetInteger ("state", 1);
			break;

		case PLAYER_SIDE.SIDE_RIGHT:
			mAnimator.SetInteger ("state", 1);
			break;
		}// switch
		ChangeTransform (side);
		isHit = true; // pending hit in update
		ProgressController.Instance.Hit();
	}// Hit

	/// <summary>
	/// Spawns the death particle where the player stood before destroying the player object.
	/// </summary>
	protected override void HoldDieController(){
		Instantiate (mDieParticle, mPlayerObject.transform.position, Quaternion.identity);	
		GameObject.Destroy (mPlayerObject);
		UIController.Instance.RefreshPanels ();
	}
	protected override void DieController(){
		UIController.Instance.RefreshPanels ();
	}

	/// <summary>
	/// Waits the given number of seconds, then switches the mode to the main menu.
	/// </summary>
	IEnumerator StartMainMenu(float duration)
	{
		yield return new WaitForSeconds (duration);
		ModeController.Instance.CurrentMode = MODE.MODE_MAIN_MENU;
	}

	/// <summary>
	/// Reads the stored character (0 when none is saved). ChangePlayerIndex must run before
	/// InstantiatePlayer, which reads the prefab index it sets.
	/// </summary>
	protected override void ResetController(){
		_playerIndex = (PLAYER_CHAR)PlayerPrefs.GetInt (PLAYER_KEY, 0);
		if (mPlayerObject != null) 
			GameObject.Destroy (mPlayerObject);	

		RandomnessController.Instance.ChangePlayerIndex (_playerIndex);
		mPlayerObject = RandomnessController.Instance.InstantiatePlayer ();
		mAnimator = mPlayerObject.GetComponent<Animator> ();

		ChangeTransform (PLAYER_SIDE.SIDE_LEFT);
	}

	/// <summary>
	/// Same rebuild as ResetController, plus clearing IsHoldDead and refreshing the UI panels.
	/// </summary>
	protected override void ReviveController(){
		IsHoldDead = false;
		_playerIndex = (PLAYER_CHAR)PlayerPrefs.GetInt (PLAYER_KEY, 0);
		if (mPlayerObject != null) 
			GameObject.Destroy (mPlayerObject);	

		RandomnessController.Instance.ChangePlayerIndex (_playerIndex);
		mPlayerObject = RandomnessController.Instance.InstantiatePlayer ();
		mAnimator = mPlayerObject.GetComponent<Animator> ();

		ChangeTransform (PLAYER_SIDE.SIDE_LEFT);
		UIController.Instance.RefreshPanels ();
	}// ReviveController

	public override bool IsPlayableInMode(MODE mode){
		switch (mode) {
		case MODE.MODE_MAIN_MENU:
			return false;

		case MODE.MODE_INGAME:
			return true;

		case MODE.MODE_SHOP:
			return false;

		default:
			return false;
		}
	}// IsPlayable

	/// <summary>
	/// Only MODE_INGAME enables the collider; other listed modes disable it and unlisted modes keep
	/// the previous value. Every mode change then calls Reset, which rebuilds the player.
	/// </summary>
	public override void OnModeChange(MODE newMode){
		switch (newMode) {
		case MODE.MODE_MAIN_MENU:
			_isColliderOn = false;
			break;
		case MODE.MODE_INGAME:
			_isColliderOn = true;
			break;

		case MODE.MODE_SHOP:
			_isColliderOn = false;
			break;

		case MODE.MODE_OPTIONS:
			_isColliderOn = false;
			break;

		case MODE.MODE_CREDIT:
			_isColliderOn = false;
			break;
		default:
            break;
		}

		if (mPlayerObject != null)
			mPlayerObject.GetComponent<Collider2D> ().enabled = _isColliderOn;
		Reset ();
	}// OnModeChange

	/// <summary>
	/// Instantiates by the given character rather than the stored prefab index and saves nothing to
	/// PlayerPrefs, then links the shop entry and the new NoobPlayer to each other.
	/// </summary>
	private void ChangePlayer(PLAYER_CHAR character){
		if (mPlayerObject != null)
			GameObject.Destroy (mPlayerObject);	
		mPlayerObject = RandomnessController.Instance.GetPlayer (character);
		mAnimator = mPlayerObject.GetComponent<Animator> ();
		ChangeTransform (PLAYER_SIDE.SIDE_LEFT);
		BuyablePlayer bp = AchivementController.Instance.GetCharacterFromEnum (character);
		bp.Player = mPlayerObject.GetComponent<NoobPlayer> ();
		bp.Player.ShoppingPlayer = bp;
	}
}
