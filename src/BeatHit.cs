/*
 * Plays a pulse on each beat. Setting Triggered to true zooms the main camera out by 0.2 and
 * restores the object's full scale. Update then shrinks the object and eases the camera back.
 * Active reports whether the pulse is still visible.
 */
using UnityEngine;

public class BeatHit : MonoBehaviour {
	
	Vector3 _initialScale = new Vector3 (6, 4, 1);
	
	bool _triggered;
	
	public bool Triggered {
		get {
			return _triggered;
		}
		set  {
			
			if (value) {
				_triggered = value;
				
				Camera.main.orthographicSize = _mainCameraSize + 0.2f;
				_onCooldown = true;
				// ResetCooldown clears Triggered again after _scaleHitTime seconds.
				Invoke("ResetCooldown", _scaleHitTime);
				PlayBeat();
			}
			else {
				_triggered = value;
			}
		}
	}
	
	bool _onCooldown;
	
	float _scaleHitTime = 1.6f;
	
	float _scaleStep;
	
	/// <summary>
	/// Captured in Awake, so Camera.main must exist by then.
	/// </summary>
	float _mainCameraSize;
	
	// Use this for initialization
	void Awake () {
		_mainCameraSize = Camera.main.orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (_triggered) {
			// Grows by about 1 every 1.6 s. Each Lerp toward zero therefore takes a larger
			// fraction as the pulse ages.
			_scaleStep += Time.deltaTime / _scaleHitTime;	
		}
		
		transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, _scaleStep);
		
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, _mainCameraSize, Time.deltaTime * 5);
		
	}
	
	void PlayBeat() {
		transform.localScale = _initialScale;
		_scaleStep = 0;
	}
	
	void ResetCooldown() {
		_onCooldown = false;
		_triggered = false;
	}
	
	public bool Active() {
		// Player checks this to decide whether a wave hit is boosted. The starting scale (6,4,1)
		// has a magnitude of about 7.3.
		return transform.localScale.magnitude > 0.1f;
	}
}
