/*
 * Counts boosted wave hits and turns on one text object per distinct wave. It resets three seconds
 * after the last hit, or when ResetMultiplier is called. Reaching the text count tells Huey to
 * stop attacking.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplierController : MonoBehaviour {

	[SerializeField]
	GameObject[] _text;
	[SerializeField]
	Huey _huey;
	
	int _multiplier;
	
	float _multiplierHoldTime = 3;
	
	List<GameObject> _waveList;
	
	void Awake () {
		_waveList = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		_huey.StopAttack(_multiplier >= _text.Length);
	}
	
	public void Hit(GameObject wave) {
		
		// A wave can touch the player many times; only its first hit counts.
		if (_waveList.Contains(wave))
			return;
		
		_waveList.Add(wave);

		_text[Mathf.Clamp(_multiplier, 0, _text.Length - 1)].SetActive(true);
		_multiplier++;
		
		// Restarts the three-second window.
		CancelInvoke();
		
		Invoke("ResetMultiplier", _multiplierHoldTime);
	}
	
	public void ResetMultiplier() {
		CancelInvoke();
		_waveList.Clear();
		_multiplier = 0;
	}
}
