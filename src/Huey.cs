/*
 * Runs a timed attack cycle through Invoke chains. Ten seconds after Awake it enters and tracks
 * the player's x. Four seconds later it picks a hand, shakes and reddens it for two seconds, opens
 * it, spawns a bullet wave, and closes it a second later. It repeats every four seconds unless
 * StopAttack has set the flag, in which case the cleanup leaves instead. Leave then schedules the
 * next entry in ten seconds. Update only eases positions, scales, rotations and colours toward
 * what these steps set.
 */
using UnityEngine;

public class Huey : MonoBehaviour {
	
	[SerializeField]
	SpriteRenderer _handLeft;
	[SerializeField]
	Sprite _fist;
	[SerializeField]
	Sprite _palm;
	[SerializeField]
	SpriteRenderer _handRight;
	[SerializeField]
	Player _player;
	[SerializeField]
	GameObject _bulletWave;
	
	
	/// <summary>
	/// _follow tracks the player's x. _attack keeps it in place while not following; with both
	/// false it drifts off screen.
	/// </summary>
	bool _follow;
	bool _attack;
	bool _prepareStopAttack;
	bool _shakeFist;
	
	float _yPos = 3.5f;
	float _yPosAway = 10;
	
	SpriteRenderer _attackingHand;
	
	// Use this for initialization
	void Awake () {
		
		Invoke("EnterHuey", 10);
		
		_handLeft.sprite = _fist;
		_handRight.sprite = _fist;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the player is deactivated, the current cycle ends at its next cleanup.
		if (!_player.gameObject.activeSelf)
			StopAttack(true);
		
		// Hands ease back to scale 2, which undoes the 2.5x enlargement from AttackWave.
		_handLeft.transform.localScale = Vector3.Lerp(_handLeft.transform.localScale, Vector3.one * 2, Time.deltaTime * 5);
		_handRight.transform.localScale = Vector3.Lerp(_handRight.transform.localScale, Vector3.one * 2, Time.deltaTime * 5);
		
		if (_handLeft != _attackingHand) {
			_handLeft.transform.rotation = Quaternion.identity;	
		}
		if (_handRight != _attackingHand) {
			_handRight.transform.rotation = Quaternion.identity;
		}
		
		// Only the chosen hand shakes and turns red; the other hand is kept upright and eased back
		// to white.
		if (_attackingHand != null) {	
			if (_shakeFist) {
				_attackingHand.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-20.0f, 20.0f));
			}
			_attackingHand.color = Color.Lerp(_attackingHand.color, Color.red, Time.deltaTime * 2);
		}
		
		if (_handLeft != _attackingHand) {
			_handLeft.color = Color.Lerp(_handLeft.color, Color.white, Time.deltaTime * 5);
		}
		
		if (_handRight != _attackingHand) {
			_handRight.color = Color.Lerp(_handRight.color, Color.white, Time.deltaTime * 5);
		}
		
		if (_follow) {
			transform.position = 
				Vector3.Lerp(transform.position, new Vector3(_player.transform.position.x, _yPos, 0), 2 * Time.deltaTime);
		} else if (!_attack) {
			transform.position = 
				Vector3.Lerp(transform.position, new Vector3(0, _yPosAway, 0), 2 * Time.deltaTime);
		}
	}
	
	void EnterHuey() {
		// While the stop flag is set, entry is retried every half second instead of being skipped.
		// The flag is cleared here, so entry goes ahead unless something sets the flag again.
		if (_prepareStopAttack) {
			Invoke("EnterHuey", 0.5f);
			_prepareStopAttack = false;
			return;
		}
		_follow = true;
		_attack = true;
		Invoke("StartAttack", 4);
	}
	
	void StartAttack() {
		_shakeFist = true;
		_follow = false;
		if (Random.Range(0.0f, 1.0f) > 0.5f) {
			_attackingHand = _handLeft;
		} else {
			_attackingHand = _handRight;
		}
		// AttackWave runs two seconds after the hand starts shaking.
		Invoke("AttackWave", 2);
	}
	
	void AttackWave() {
		_shakeFist = false;
		
		if (_attackingHand != null) {
			_attackingHand.transform.rotation = Quaternion.identity;	
			_attackingHand.sprite = _palm;
			_attackingHand.transform.localScale *= 2.5f;
			Instantiate(_bulletWave, _attackingHand.transform.position, Quaternion.identity);
		}
		
		Invoke("AttackCleanup", 1f);
	}
	
	void AttackCleanup() {
		
		_follow = true;
		
		if (_attackingHand != null) {
			_attackingHand.sprite = _fist;
		}
		// Clearing the hand lets Update reset both hands to upright and white.
		_attackingHand = null;
		
		if (!_prepareStopAttack) {
			Invoke("StartAttack", 4);
		} else {
			// Leaves after one second. Leave clears all flags and schedules the next entry in ten
			// seconds.
			Invoke("Leave", 1);
		}
	}
	
	public void StopAttack(bool shouldStop) {
		_prepareStopAttack = shouldStop;
	}
	
	void Leave() {
		_attack = false;
		_follow = false;
		_prepareStopAttack = false;
		Invoke("EnterHuey", 10f);
	}
}
