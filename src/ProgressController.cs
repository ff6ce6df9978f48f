/*
 * Runs a draining progress bar during play: each frame the slider falls by _progressDecrement per
 * second, and that rate itself creeps upward toward the cap. PlayerController calls Hit on every
 * strike to add a fixed amount, but the first strike after a reset or revive only starts the drain
 * and hides the tap hints. When the bar runs out it triggers a hold death through InGameController
 * and resets itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressController : BaseController {

	public Slider ProgressBar;
	public List<GameObject> TapButtons = new List<GameObject>();
	/// <summary>
	/// Starts at 0.2 per second; the bar begins at 0.5, so without strikes it empties in about 2.5
	/// seconds, and four strikes of 0.05 per second hold it level.
	/// </summary>
	private float _progressDecrement = 0.2f;
	private float _progressIncrement = 0.05f;
	private float _PROGRESS_DEC_MAX = 0.3f;
	private bool _isFirstHitPending = true; // no progress after start

	private static ProgressController _instance = null;
	public static ProgressController Instance{ get {return _instance;} }

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		InGameController.Instance.AddController (this);
	}
	
	// Update is called once per frame
	void Update () {
		if (!IsPlayableInMode (ModeController.Instance.CurrentMode))
			return;

		// Draining waits for the first strike after a Reset or Revive, and stops while the player
		// is held dead.
		if (IsPause || IsDead || IsHoldDead || _isFirstHitPending)
			return;

		if (AdController.Instance.CheckIfAdIsVisible ()) {
			return;	
		}
		if (ProgressBar.value > 0) {
			ProgressBar.value -= _progressDecrement * Time.deltaTime;
			// The rate grows by 0.001 per second of play, so climbing from 0.2 to the 0.3 cap
			// takes about 100 seconds; the last step can pass the cap slightly.
			if (_progressDecrement < _PROGRESS_DEC_MAX)
				_progressDecrement += Time.deltaTime * 0.001f;
		} else {
			InGameController.Instance.HoldDie ();
			Reset ();
			return;
		}

	}// Update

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
	/// The first strike gives no progress; later strikes add only while the bar is below 1.
	/// </summary>
	public void Hit()
	{
		if (_isFirstHitPending) {
			_isFirstHitPending = false;
			foreach (var x in TapButtons)
				x.SetActive (false);
		} else if (ProgressBar.value < 1f) {
			ProgressBar.value += _progressIncrement;
		}
	}// Hit
	/// <summary>
	/// Unlike ResetController, keeps the current drain rate instead of returning it to 0.2.
	/// </summary>
	protected override void ReviveController(){
		_isFirstHitPending = true;
		ProgressBar.value = 0.5f;
		foreach (var x in TapButtons)
			x.SetActive (true);		
	}

	protected override void ResetController(){
		_isFirstHitPending = true;
		ProgressBar.value = 0.5f;
		_progressDecrement = 0.2f;
		foreach (var x in TapButtons)
			x.SetActive (true);
	}// Reset
}// ProgressController
