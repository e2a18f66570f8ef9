/*
 * Spawns a random prefab at x between -4 and 4 and y = 6. The first spawn comes after two seconds,
 * then every two to four seconds.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour {
	
	[SerializeField]
	GameObject[] _spawnObstacles;

	// Use this for initialization
	void Start () {
		Invoke("Spawn", 2);
	}
	
	void Spawn() {
		int spawnIndex = Random.Range(0, _spawnObstacles.Length);
		Instantiate(_spawnObstacles[spawnIndex], new Vector3(Random.Range(-4.0f, 4.0f), 6, 0), Quaternion.identity);
		Invoke("Spawn", Random.Range(2.0f, 4.0f));
	}
}
