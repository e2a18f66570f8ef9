/*
 * Controls the surfer. Touching a Wave sets a target heading and speed; Update turns toward that
 * heading and lets the speed decay, while FixedUpdate moves the body and eases its height with
 * speed. Touching a Hurt object resets the multiplier, stops the surfer, flashes red for two
 * invulnerable seconds and takes a heart. At zero health it spawns dead player and board objects
 * and deactivates itself. Obstacles read GetScale and GetSpeed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Player : Actor {
	
	[SerializeField]
	HealthController _healthController;
	[SerializeField]
	AudioClip[] _hurtSounds;
	[SerializeField]
	MultiplierController _multiplier;
	[SerializeField]
	BeatHit _beatHit;
	
	[SerializeField]
	Sprite[] _hurtSprite;
	[SerializeField]
	Sprite[] _upSprite;
	[SerializeField]
	Sprite[] _sideUpSprite;
	[SerializeField]
	Sprite[] _sideSprite;
	
	[SerializeField]
	SpriteRenderer _sprite;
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
	[SerializeField]
	SpriteRenderer _boardSprite;
	
	[SerializeField]
	ParticleSystem _particleSystem;
	
	[SerializeField]
	GameObject _deadPlayer;
	[SerializeField]
	GameObject _deadBoard;
	
	Rigidbody2D _rigidBody;
	
	float _invulnerableTime = 2;
	
	/// <summary>
	/// This is the base height. FixedUpdate aims at _positionY + _speed/20, so a normal hit gives
	/// -2 + 10/20 = -1.5.
	/// </summary>
	float _positionY = -2;
	/// <summary>
	/// Animation counter that rises four per second and wraps after passing 3. Rounded by GetIndex
	/// to 0–3, so the direction sprite arrays need four entries.
	/// </summary>
	float _spriteIndex;
	float _speed;
	float _bob;
	
	Vector2 _targetMotion = Vector2.zero;
	
	float _motionAdjustSpeed = 5;
	float _maxSpeed = 10;
	float _powerMaxSpeed = 15;
	float _speedFalloff = 0.01f;
	
	float _boundryWidth = 2.2f;
	
	float _minVertSpeed = 0.5f;
	bool _hurt;
	
	AudioSource _soundSource;
	
	void Awake() {
		_rigidBody = GetComponent<Rigidbody2D>();
		_soundSource = GetComponent<AudioSource>();
	}
	
	void Update() {
		
		// Checked every frame, so death follows on the next Update after Hurt brings _health to 0.
		if (_healthController._health <= 0) {
			Instantiate(_deadPlayer, _sprite.transform.position, Quaternion.identity);
			Instantiate(_deadBoard, _boardSprite.transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(_hurtSounds[Random.Range(0, _hurtSounds.Length)], transform.position);
			gameObject.SetActive(false);
		}
		
		_sprite.color = Color.Lerp(_sprite.color, Color.white, Time.deltaTime * 2);
		_boardSprite.color = Color.Lerp(_sprite.color, Color.white, Time.deltaTime * 2);
		
		base.Update();
		
		// Turns the heading toward the target at up to 5 radians per second.
		_motion = Vector3.RotateTowards(_motion, _targetMotion, _motionAdjustSpeed * Time.deltaTime, 1);
		
		// The surfer never moves downward: a heading with y <= 0 is flattened to horizontal.
		if (_motion.y <= 0) {
			_motion = new Vector2(_motion.x, 0).normalized;
		}
		
		// Speed loses 1% per frame, regardless of frame time; 10 falls to about 3.7 after 100
		// frames.
		_speed = Mathf.Lerp(_speed, 0, _speedFalloff);
		
		// Particles live for speed/20 seconds, but never less than 0.5. For example, a speed of 15
		// gives 0.75.
		_particleSystem.startLifetime = Mathf.Max(_speed / 20, _minVertSpeed);
		
		Border();
		
		Draw();
	}
	
	void Border() {
		
		Vector2 position = _rigidBody.position;
		
		// At a side edge while still heading outward, the target's x is mirrored. A mirrored
		// target with y <= 0 becomes (x, -2) normalized.
		if (position.x < -_boundryWidth && _targetMotion.x < 0 || _rigidBody.position.x > _boundryWidth && _targetMotion.x > 0) {
			_targetMotion = new Vector2(_targetMotion.x * -1, _targetMotion.y).normalized;
			if (_targetMotion.y <= 0) {
				_targetMotion = new Vector2(_targetMotion.x, _positionY).normalized;	
			}
		}
		
	}
	
	void FixedUpdate() {
				
		// Moves along the heading at _speed units per second, then eases y toward a height that
		// depends on speed.
		Vector2 position = _rigidBody.position + _motion.normalized * _speed * Time.deltaTime;
		position.y = Mathf.Lerp(position.y, _positionY + _speed/20, Time.deltaTime * 5);
		
		_rigidBody.MovePosition(position);
	}
	
	void Draw() {
		
		_bob += Time.deltaTime * 5;
		// A small sine offset each frame makes both sprites bob; z is fixed at 1.
		_sprite.transform.position = new Vector3(_sprite.transform.position.x, _sprite.transform.position.y + (Mathf.Sin(_bob) * 0.01f), 1);
		_boardSprite.transform.position = new Vector3(_boardSprite.transform.position.x, _boardSprite.transform.position.y + (Mathf.Sin(_bob) * 0.01f), 1);
		
		// Scale is based on 2 and shrinks slightly as speed rises, through GetScale.
		transform.localScale = GetScale(new Vector3(2, 2, 2));
		
		_spriteIndex += Time.deltaTime * 4;
		if (_spriteIndex > 3) {
			_spriteIndex = 0;
		}
		
		if (_direction == Direction.Up) {
			_sprite.sprite = _upSprite[GetIndex()];
			_sprite.flipX = false;
			_boardSprite.sprite = _boardUpSprite;
		}
		
		if (_direction == Direction.UpRight) {
			_sprite.sprite = _sideUpSprite[GetIndex()];
			_sprite.flipX = true;
			_boardSprite.sprite = _boardRightUpSprite;	
		}
		
		if (_direction == Direction.Right) {
			_sprite.sprite = _sideSprite[GetIndex()];
			_sprite.flipX = true;
			_boardSprite.sprite = _boardRightSprite;
		}
		
		if (_direction == Direction.Left) {
			_sprite.sprite = _sideSprite[GetIndex()];
			_sprite.flipX = false;
			_boardSprite.sprite = _boardLeftSprite;
		}
		
		if (_direction == Direction.UpLeft) {
			_sprite.sprite = _sideUpSprite[GetIndex()];
			_sprite.flipX = false;
			_boardSprite.sprite = _boardLeftUpSprite;	
		}

		// While invulnerable, hurt frames replace the direction sprite. GetIndex is clamped to
		// 0–2, so _hurtSprite needs three entries.
		if (_hurt) {
			_sprite.sprite = _hurtSprite[Mathf.Clamp(GetIndex(), 0, 2)];
			
			if (_direction == Direction.DownLeft || _direction == Direction.Left) {
				_sprite.flipX = false;
			} else if (_direction == Direction.DownRight || _direction == Direction.Right) {
				_sprite.flipX = true;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		// A Wave hit during a visible beat pulse also tints the sprites, raises speed to 15 and
		// counts toward the multiplier.
		if (collider.gameObject.tag == "Wave") {
			_targetMotion = collider.gameObject.GetComponent<Wave>().GetMotion();
			_speed = _maxSpeed;
			if (_beatHit.Active()) {
				_sprite.color = Color.cyan;
				_boardSprite.color = Color.magenta;
				_speed = _maxSpeed * 1.5f;
				_multiplier.Hit(collider.gameObject);
			}
		}
		if (collider.gameObject.tag == "Hurt") {
			if (!_hurt) {
				
				// With no hurt sounds assigned, the whole hurt response is skipped, including the
				// damage.
				if (_hurtSounds.Length > 0) {
					_multiplier.ResetMultiplier();
					_soundSource.clip = _hurtSounds[Random.Range(0, _hurtSounds.Length)];
					_soundSource.Play();
					_motion = Vector2.zero;
					_speed = 0;
					_sprite.color = Color.red;
					_boardSprite.color = Color.red;
					
					_hurt = true;
					// Flash and Flash2 call each other every 0.1 s, alternating red and white
					// until InvulnerableOff clears _hurt.
					Invoke("InvulnerableOff", _invulnerableTime);
					Invoke("Flash", _invulnerableTime/20);
					_healthController.Hurt();
				}
			}
		}
	}
	
	void InvulnerableOff() {
		_hurt = false;
	}
	
	void Flash() {
	
		if (_hurt) {
			_sprite.color = Color.red;
			Invoke("Flash2", _invulnerableTime/20);
		} else {
			_sprite.color = Color.white;	
		}
	}
	
	void Flash2() {
		_sprite.color = Color.white;
		if (_hurt) {
			Invoke("Flash", _invulnerableTime/20);
		}
	}
	
	int GetIndex() {
		return Mathf.RoundToInt(_spriteIndex);
	}
	
	public Vector3 GetScale(Vector3 scale) {
		// Moves only Time.deltaTime*5 of the way toward the shrunk value. For example, at speed 4
		// and dt 0.02 the factor is 0.5 and the result is scale * 0.95.
		return Vector3.Lerp(scale, scale * (1 - (_speed/8.0f)), Time.deltaTime * 5);
	}
	
	public float GetSpeed() {
		// Scales speed down for height offsets and obstacle drift; a speed of 10 gives 0.5.
		return _speed / 20;
	}
}
