/*
 * Moves a board sprite along a random heading at 2.5 units per second. It swaps the sprite to
 * match the facing that Actor computes.
 */
using UnityEngine;

public class BoardDead : Actor {

	[SerializeField]
	Sprite _boardUpSprite;
	[SerializeField]
	Sprite _boardRightUpSprite;
	[SerializeField]
	Sprite _boardLeftUpSprite;
	[SerializeField]
	Sprite _boardRightSprite;
	[SerializeField]
	Sprite _boardLeftSprite;
	
	SpriteRenderer _sprite;
	
	float _sign = 1;
	
	// Use this for initialization
	void Start () {
		
		if (Random.Range(0, 1) > 0.5f) {
			_sign *= -1;	
		}
		
		// y is drawn from 0–1, so the heading never points downward. Normalizing keeps the speed
		// the same for any draw.
		_motion = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(0.0f, 1.0f), 0).normalized;
		
		_sprite = GetComponent<SpriteRenderer>();
		
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
		transform.Translate(_motion * 2.5f * Time.deltaTime);
		
		Draw();
	}
	
	/// <summary>
	/// Only the five directions reachable with y &gt;= 0 have a sprite. The three downward sectors
	/// leave the current sprite in place.
	/// </summary>
	void Draw() {
		
		if (_direction == Direction.Up) {
			_sprite.sprite = _boardUpSprite;	
		}
		
		if (_direction == Direction.UpRight) {
			_sprite.sprite = _boardRightUpSprite;	
		}
		
		if (_direction == Direction.Right) {
			_sprite.sprite = _boardRightSprite;
		}
		
		if (_direction == Direction.Left) {
			_sprite.sprite = _boardLeftSprite;
		}
		
		if (_direction == Direction.UpLeft) {
			_sprite.sprite = _boardLeftUpSprite;	
		}
		
	}
	
	/// <summary>
	/// Rotates counterclockwise by the given degrees; for example, (1,0) by 90 gives about (0,1).
	/// </summary>
	public Vector2 RotateVector(Vector2 v, float degrees) {
		    float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
		    float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
			
            // The original x and y are copied because v.x is overwritten before v.y is computed.
            float tx = v.x;
		    float ty = v.y;
		    v.x = (cos * tx) - (sin * ty);
		    v.y = (sin * tx) + (cos * ty);
		    return v;
	}
}
