/*
 * Spins and drifts its object randomly, shows a text object 1.5 seconds after Start, then loads
 * the Title scene 2 seconds later.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	[SerializeField] private GameObject _bogusText = null;

	private Vector3 _motion = Vector3.zero;
	private float _sign = 1;

	private void Start()
	{
		Invoke("Bogus", 1.5f);

		if(Random.Range(0f, 1f) > 0.5f)
			_sign *= -1;

		// Unit-length XY direction, so the object drifts one unit per second along its own
		// rotating axes.
		_motion = new Vector3(Random.Range(-1f,1f), Random.Range(-1f,1f),0).normalized;
	}

	private void Update () 
	{
		//force no flashy text
		_bogusText.transform.position = Vector3.zero;

		//rotate
		transform.rotation *= Quaternion.Euler(0f, 0f, Time.deltaTime * 90f * _sign);

		//move
		transform.Translate(_motion * Time.deltaTime);
	}

	private void Bogus()
	{
		_bogusText.SetActive(true);
		Invoke("HomeFree", 2f);
	}

	private void HomeFree()
	{
		Application.LoadLevel("Title");
	}
}
