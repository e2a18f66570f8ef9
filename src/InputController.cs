/*
 * Turns a mouse drag into a Wave. The world point at button down is stored, and on release a Wave
 * is spawned there, moving along the drag at 4 units per second.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	[SerializeField]
	GameObject WavePrefab;


	Vector2 _touchBegan;
	
	// Update is called once per frame
	void Update () {
		Swipe();
	}
	
	void Swipe() {
		if (Input.GetMouseButtonDown(0)) {
			_touchBegan = MouseToWorld();
		} else if (Input.GetMouseButtonUp(0)) {
			SwipeComplete(_touchBegan, MouseToWorld());
		}
	}
	
	Vector2 MouseToWorld() {
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return new Vector2(point.x, point.y);
	}
	
	void SwipeComplete(Vector2 start, Vector2 end) {
				
		// Spawns nothing while more than two tagged waves exist, or for a zero-length drag.
		if (GameObject.FindGameObjectsWithTag("Wave").Length > 2 || (start - end).magnitude <= 0)
			return;
		
		// This is the angle of start minus end, measured from up. Angles above 260 or below 110
		// are replaced by a nearly horizontal left or right aim, so only the 110–260 band keeps
		// its own direction.
		Vector3 rotationVector = Quaternion.LookRotation(Vector3.forward, start - end).eulerAngles;
		
		if (rotationVector.z > 260) {
			end = start + Vector2.left + Vector2.up/10;
		}
		else if (rotationVector.z < 110) {
			end = start + Vector2.right + Vector2.up/10;
		}
	
		GameObject go = Instantiate(WavePrefab, new Vector3(start.x, start.y, 0), Quaternion.identity);
		Wave wave = go.GetComponent<Wave>();
		Vector2 motion = (end - start).normalized * 4;
		wave.SetMotion(motion);
	}
}
