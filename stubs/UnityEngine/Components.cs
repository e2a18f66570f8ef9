// A stand-in for the Unity engine: camera, sprites, particles, 2D bodies and colliders, and audio. Nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main =>
			GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public float orthographicSize { get; set; } = 5;
		public int pixelWidth => 600;
		public int pixelHeight => 1000;

		// The screen's centre is the camera's x, y; its height is twice orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / pixelHeight;
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x - pixelWidth / 2f) * unit, at.y + (position.y - pixelHeight / 2f) * unit, at.z + position.z);
		}
	}

	// An asset with a name only: the art is missing.
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime { get; set; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }

		public Vector2 position {
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}

		public void MovePosition(Vector2 position) { this.position = position; }

		// Mass 1: the force for this frame's time.
		public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
	}

	// Every collider is a trigger.
	public class Collider2D : Component
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	public class AudioClip : Object
	{
		float[] _data;
		int _channels;

		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length => samples / (float)frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, _channels = channels, frequency = frequency, _data = new float[lengthSamples * channels] };

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, _data, offsetSamples * _channels, Math.Min(data.Length, _data.Length - offsetSamples * _channels));
			return true;
		}

		// From that sample on, wrapping at the clip's end.
		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				data[i] = _data[(offsetSamples * _channels + i) % _data.Length];
			return true;
		}
	}

	public class AudioSource : Component
	{
		internal float _playTime;

		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		// Advances with time while playing, wrapping at the clip's end.
		public int timeSamples => clip == null ? 0 : (int)(_playTime * clip.frequency) % clip.samples;

		public void Play()
		{
			_playTime = 0;
			isPlaying = true;
		}

		// On an object of its own, destroyed when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var obj = new GameObject("One shot audio");
			obj.transform.position = position;
			AudioSource source = obj.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(obj, clip.length);
		}
	}
}
