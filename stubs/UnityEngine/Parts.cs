// Stand-in for the Unity engine's components and services that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
	}

	public static class Application {
		public static void LoadLevel(int index) {
			Engine.loading = index;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process; Unity keeps them on disk between runs.
		/// </summary>
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static float GetFloat(string key, float defaultValue = 0) { return floats.GetValueOrDefault(key, defaultValue); }
		public static void SetFloat(string key, float value) { floats[key] = value; }
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }

		public static void DeleteAll() {
			floats.Clear();
			ints.Clear();
		}
	}

	public static class Random {
		public static int Range(int min, int max) { return System.Random.Shared.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Collider : Component {
	}

	// Stops on the ground plane y = 0.
	public class CharacterController : Collider {
		public bool isGrounded;

		public void Move(Vector3 motion) {
			var p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Camera : Component {
	}

	public class AnimationState {
		public float speed = 1;
	}

	// Play starts a clip in place of the one playing, as Unity's default play mode does.
	public class Animation : Component {
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		/// <summary>
		/// A clip never ends on its own here; in Unity a clip that does not loop stops at its end.
		/// </summary>
		public void Play(string name) { playing = name; }

		public void Stop(string name) {
			if (playing == name) playing = null;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip played;

		/// <summary>
		/// Only the last clip is remembered, and nothing sounds.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { played = clip; }
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
	}

	public class Text : Component {
		public string text;
	}
}
