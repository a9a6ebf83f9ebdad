// Stand-in for the Unity engine's rendering, sound and animation components: plain holders that
// keep what the game sets. Nothing is drawn and nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;

		/// <summary>Raised for each clip that starts playing, so that a run can tell what it would hear.</summary>
		public static event Action<AudioSource, AudioClip> Played;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; if (Played != null) Played(this, clip); }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { if (Played != null) Played(this, clip); }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	/// <summary>A clip plays for its length at its speed, then stops.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying { get { return current != null; } }
		public bool Play(string name) { current = this[name]; return true; }
		public void Stop() { if (current != null) current.time = 0; current = null; }

		void Update()
		{
			if (current == null) return;
			current.time += Time.deltaTime * current.speed;
			if (current.time < 0 || current.time > current.length)
			{
				current.time = Mathf.Clamp(current.time, 0, current.length);
				current = null;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float time;
		public void Play() { }
		public void Stop() { }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public LightShadows shadows;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		/// <summary>The first live camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g != null ? g.GetComponent<Camera>() : null;
			}
		}
	}

	/// <summary>The phone's Java side, which is not here: every call answers a default value.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
