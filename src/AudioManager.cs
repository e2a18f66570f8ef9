/*
 * Ten times a second, reads 1024 samples from a separate audio source's clip at its play position
 * and averages their absolute amplitude. When that level passes the threshold it sets
 * BeatHit.Triggered. Debug lines show the level and the threshold.
 */
using UnityEngine;
using System.Linq;

public class AudioManager : MonoBehaviour {

	[SerializeField]
	BeatHit _beatHit;
	[SerializeField]
	AudioSource _audioSourceMain;
	[SerializeField]
	AudioSource _audioSourceThreshold;
	
	[SerializeField]
	float _volumeThreshold = 0.01f;
	
	/// <summary>
	/// Seconds between samplings; Update resets _updateTime to zero each time this is reached.
	/// </summary>
	float _updateStep = 0.1f;
	int _sampleDataLength = 1024;
	
	float _updateTime;
	
	float[] _sampleData;
	
	// Use this for initialization
	void Awake () {
		if (!_audioSourceThreshold) {
			Debug.LogError(GetType() + "No audioSource set for volume detection.");
		}
		
		_sampleData = new float[_sampleDataLength];
	}
	
	// Update is called once per frame
	void Update () {
	
		_updateTime += Time.deltaTime;
		
		if (_updateTime >= _updateStep) {
			_updateTime = 0;
			
			// Reads at the source's current sample position, so the window follows playback.
			_audioSourceThreshold.clip.GetData(_sampleData, _audioSourceThreshold.timeSamples);
			
			// Taking absolute values on the copy lets negative and positive swings both count. For
			// example, samples 0.02 and -0.04 average 0.03.
			float[] range = _sampleData.ToArray();
			
			for (int i = 0; i < range.Count(); i++) {
				range[i] = Mathf.Abs(range[i]);
			}
			
			float cLevel = range.Average();
			
			if ( cLevel > _volumeThreshold)
			{	
				_beatHit.Triggered = true;
				
				Debug.DrawLine(Vector3.zero, new Vector3(0,cLevel * 100,0), Color.red);
			}
			else
			{
				Debug.DrawLine(Vector3.zero, new Vector3(0,cLevel * 100,0), Color.green);
			} 	
		}
		
		Debug.DrawLine(new Vector2(-1, _volumeThreshold * 100), new Vector2(1, _volumeThreshold * 100), Color.blue);
	
	}
	
}
