/*
 * Moves an obstacle down through its Rigidbody2D, faster while the player moves fast. Its scale
 * follows the player's GetScale rule.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ObstacleMove : Actor {

	[SerializeField]
	float _speed = 2;
	
	Player _player;
	
	Rigidbody2D _rigidBody;
	
	Vector3 _initialScale;
	
	void Awake () {
		_player = FindObjectOfType<Player>();
		_rigidBody = GetComponent<Rigidbody2D>();
		_motion = Vector2.down;
		_initialScale = transform.localScale;
	}
	
	void Update () {
		if (_player != null) {
			transform.localScale = _player.GetScale(_initialScale);
		} else {
			transform.localScale = _initialScale;
		}
		
		// The obstacle is removed only once its y rises above 10.
		if (_rigidBody.position.y > 10) {
			GameObject.Destroy(gameObject);
		}
	}
	
	void FixedUpdate () {
		Vector2 position = _rigidBody.position + _motion.normalized * _speed * Time.deltaTime;
		
		if (_player != null) {
			// Pulls y a fraction of the way toward y minus GetSpeed each step. For example, a
			// player speed of 10 gives a target 0.5 lower.
			position.y = Mathf.Lerp(position.y, position.y - _player.GetSpeed(), Time.deltaTime * 5);		
		} else {
			position.y = Mathf.Lerp(position.y, position.y, Time.deltaTime * 5);	
		}
		
		_rigidBody.MovePosition(position);
	}
}
