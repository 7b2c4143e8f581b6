// Stand-in for UnityEngine's plain parts: Camera, Animation, AudioSource, TextMesh, ParticleEmitter, Collider, textures.
// Nothing is rendered or heard: animations take their clip's length, sounds print a line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Unlike Unity, which takes only an enabled Camera component, this stub also returns a
			// disabled one; it checks only that the object is active.
			get { return Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class AnimationClip : Object
	{
		public float length = 1f; // set by the host's scene: the stand-in has no keyframes to measure it from
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		double endTime;

		// The host reads the last clip played (what the player would see).
		public string LastPlayed { get; private set; }

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

		public bool isPlaying { get { return Engine.time < endTime; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) { Debug.LogError("AddClip: clip is null"); return; }
			if (!states.ContainsKey(newName)) states[newName] = new AnimationState { clip = clip };
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			LastPlayed = animation;
			endTime = Engine.time + s.clip.length / System.Math.Abs(s.speed);
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("Sound: " + name); }
		public void PlayDelayed(float delay) { Debug.Log("Sound: " + name + " in " + delay + " s"); }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Collider : Behaviour
	{
		public Vector3 size; // BoxCollider.size for Physics.Raycast; zero: rays pass through
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width, height;
	}

	// Keeps the image bytes it is given.
	public class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public bool LoadImage(byte[] bytes)
		{
			// Unlike Unity, which decodes the image and resizes the texture, this stub keeps width
			// and height as constructed.
			data = bytes;
			return bytes.Length > 0;
		}

		public byte[] EncodeToPNG() { return data; }
	}
}
