// Stand-in for the Unity engine's scene and frame loop: objects, components, coroutines and trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action[] scenes;
		public static int scene;
		public static int loading = -1;
		public static bool quit;
		static float time;
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Open(int index) {
			objects.Clear();
			routines.Clear();
			touching.Clear();
			scene = index;
			loading = -1;
			scenes[index]();
		}

		public static void Frame(float step) {
			Time.deltaTime = step;
			time += step;
			var all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			var fresh = all.Where(b => !b.started).ToList();
			// Awake and Start run together on the first frame after a behaviour appears; Unity
			// runs Awake when it is added or instantiated.
			foreach (var b in fresh) { b.started = true; Call(b, "Awake"); }
			foreach (var b in fresh) Call(b, "Start");
			foreach (var b in all) Call(b, "Update");
			foreach (var r in routines.ToArray()) {
				if (r.due > time) continue;
				routines.Remove(r);
				if (Live(r.owner)) Run(r.owner, r.routine);
			}
			var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var pair = (colliders[i], colliders[j]);
					// Touching here means centres under 1 apart, whatever the collider; Unity uses
					// collider shapes.
					if (Vector3.Distance(pair.Item1.transform.position, pair.Item2.transform.position) >= 1) continue;
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Enter(pair.Item1, pair.Item2);
					Enter(pair.Item2, pair.Item1);
				}
			touching = now;
			if (loading >= 0) Open(loading);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Enter(Collider self, Collider other) {
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerEnter", other);
		}

		static void Call(MonoBehaviour b, string message, params object[] args) {
			if (!Live(b)) return;
			// GetMethod sees only public methods, so private messages are never called, unlike
			// Unity.
			if (b.GetType().GetMethod(message)?.Invoke(b, args) is IEnumerator routine) Run(b, routine);
		}

		static bool Live(Component c) {
			return objects.Contains(c.gameObject) && c.gameObject.components.Contains(c);
		}
	}

	public class Object {
		public string name;

		public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.gameObject.name);
			// Children are not copied, unlike Unity.
			foreach (var c in original.gameObject.components)
				if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.transform;
		}

		public static void Destroy(Object obj) {
			// Removal is immediate and leaves children; Unity destroys at frame end, children
			// included.
			if (obj is GameObject g) Engine.objects.Remove(g);
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
		}

		internal Component CopyTo(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(Vector3 translation) {
			position = position + TransformDirection(translation);
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
