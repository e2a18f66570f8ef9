/*
 * Builds the heart and wave-icon HUD from prefabs at start. Each frame it shows only the wave
 * icons not matched by a live Wave, and each Hurt call hides one heart. _health is public because
 * Player reads it to detect death.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {

	[SerializeField]
	GameObject _heartContainer;
	[SerializeField]
	GameObject _waveContainer;
	[SerializeField]
	GameObject _heartsPrefab;
	[SerializeField]
	GameObject _waveIconPrefab;
	
	float _distanceBetweenHearts = 0.6f;
	
	public int _health;
	
	int _startHealth = 3;
	int _maxWaves = 3;
	
	// Use this for initialization
	void Start () {
	
		_health = _startHealth;
		
		// Hearts are created only once. Hurt just deactivates them, so the number of active
		// children follows remaining health.
		for (int i = 0; i < _startHealth; i++) {
			GameObject heart = Instantiate(_heartsPrefab, transform.position, Quaternion.identity);
			heart.transform.parent = _heartContainer.transform;
			heart.transform.localScale = Vector3.one;
		}
		
		for (int i = 0; i < _maxWaves; i++) {
			GameObject waveIcon = Instantiate(_waveIconPrefab, transform.position, Quaternion.identity);
			waveIcon.transform.parent = _waveContainer.transform;
			waveIcon.transform.localScale = Vector3.one;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		Wave[] waves = FindObjectsOfType<Wave>();
		
		// With 3 icons and 1 live Wave, icon 0 is hidden and icons 1–2 are shown. The visible
		// icons therefore count the waves still available.
		for (int i = 0; i < _waveContainer.transform.childCount; i++) {
			if (i < waves.Length) {
				_waveContainer.transform.GetChild(i).gameObject.SetActive(false);
			} else {
				_waveContainer.transform.GetChild(i).gameObject.SetActive(true);	
			}
		}
	}
	
	public int Hurt() {
		_health--;
		
		// Hides the first heart that is still active. Once all are hidden, _health keeps falling
		// but nothing changes on screen.
		for (int i = 0; i < _heartContainer.transform.childCount; i++) {
			if (_heartContainer.transform.GetChild(i).gameObject.activeSelf) {
				_heartContainer.transform.GetChild(i).gameObject.SetActive(false);
				break;
			}
		}
		
		return _health;
	}
}
