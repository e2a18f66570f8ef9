/*
 * Works out an eight-way facing from the motion vector each frame. Subclasses set _motion and read
 * _direction to choose sprites.
 */
using UnityEngine;

public class Actor : MonoBehaviour {

	protected enum Direction {
		Up,
		Down,
		Left,
		Right,
		UpLeft,
		UpRight,
		DownLeft,
		DownRight
	};

	protected Direction _direction;

	/// <summary>
	/// Stays zero until a subclass assigns it. Only its direction matters here.
	/// </summary>
	protected Vector2 _motion = Vector2.zero;
	
	// Update is called once per frame
	public void Update () {
		// z is the heading of _motion in degrees from the up axis. The tests below split it into
		// eight 45° sectors centred on multiples of 45°, with Up wrapping around zero. For
		// example, z = 30 falls in 22.5–67.5 and gives UpRight.
		Vector3 rotationVector = Quaternion.LookRotation(Vector3.forward, _motion).eulerAngles;
		if (rotationVector.z >= 337.5f || rotationVector.z < 22.5f )
			_direction = Direction.Up;
			
		if (rotationVector.z >= 22.5f && rotationVector.z < 67.5f )
			_direction = Direction.UpRight;
		
		if (rotationVector.z >= 67.5f && rotationVector.z < 112.5f )
			_direction = Direction.Right;
			
		if (rotationVector.z >= 112.5f && rotationVector.z < 157.5f )
			_direction = Direction.DownRight;
			
		if (rotationVector.z >= 157.5f && rotationVector.z < 202.5f )
			_direction = Direction.Down;
			
		if (rotationVector.z >= 202.5f && rotationVector.z < 247.5f )
			_direction = Direction.DownLeft;
			
		if (rotationVector.z >= 247.5f && rotationVector.z < 292.5f )
			_direction = Direction.Left;
			
		if (rotationVector.z >= 292.5f && rotationVector.z < 337.5f )
			_direction = Direction.UpLeft;
	}
}
