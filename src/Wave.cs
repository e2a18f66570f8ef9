/*
 * Moving wave object that deletes itself 2 seconds after Start, pushes its Rigidbody2D by the
 * motion vector every physics step, and each frame shows an upward or sideways sprite according to
 * its direction.
 */
using UnityEngine;

public class Wave : Actor 
{
	private Rigidbody2D _rigidBody = null;
	[SerializeField] private SpriteRenderer _waveUpSprite = null;
	[SerializeField] private SpriteRenderer _waveSideSprite = null;

	//--Unity functions--
	// Use this for initialization
	void Start () 
	{
		Destroy(this.gameObject, 2f);

		_rigidBody = GetComponent<Rigidbody2D>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		base.Update();

		Draw();
	}

	#region private functions
	//draw them all fancy
	private void Draw()
	{
		// Other directions leave both sprites as they were last set.
		if(_direction == Actor.Direction.Up)
		{
			_waveUpSprite.transform.gameObject.SetActive(true);
			_waveSideSprite.transform.gameObject.SetActive(false);
		}
		else if(_direction == Actor.Direction.Left || _direction == Actor.Direction.UpLeft)
		{
			_waveUpSprite.transform.gameObject.SetActive(false);
			_waveSideSprite.transform.gameObject.SetActive(true);
			// Left-facing uses the sprite unflipped; right-facing flips it on X.
			_waveSideSprite.flipX = false;
		}
		else if(_direction == Actor.Direction.Right || _direction == Actor.Direction.UpRight)
		{
			_waveUpSprite.transform.gameObject.SetActive(false);
			_waveSideSprite.transform.gameObject.SetActive(true);
			_waveSideSprite.flipX = true;
		}
	}

	//move, as physics does
	void FixedUpdate()
	{
		// Force is added each step, so a constant motion keeps accelerating the body.
		_rigidBody.AddForce(_motion);
	}
	#endregion

	#region getters/setters
	public Vector2 GetMotion()
	{
		return _motion;
	}

	public void SetMotion(Vector2 motion)
	{
		_motion = motion;
	}
	#endregion
}
