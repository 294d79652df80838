// A plain stand-in for the Unity engine, not Unity: only what the game's scripts call, and Host,
// the frame loop that the example and tests run in Unity's place. No rendering, physics, input or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {

	public class Object {
		public string name;
		internal virtual bool alive => true;

		public static implicit operator bool(Object o) => (object)o != null && o.alive;
		public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Copies a GameObject with its children and components; the copy is active.
		public static T Instantiate<T>(T original) where T : Object {
			// Only GameObjects can be copied here; Unity also accepts a component and returns the
			// matching component of the copy.
			GameObject g = ((GameObject)(Object)original).Clone();
			g.name += "(Clone)";
			// The copy is always made active here; Unity keeps the original's active state, so a
			// copy of an inactive prefab stays inactive there.
			g.SetActive(true);
			return (T)(Object)g;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = Instantiate(original as GameObject);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		/// <summary>
		/// Destroy acts at once here and ignores anything but a GameObject; Unity destroys at the
		/// end of the frame and can remove a single component.
		/// </summary>
		public static void Destroy(Object o) => (o as GameObject)?.Kill();
		public static T[] FindObjectsOfType<T>() where T : Object => Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c).ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		bool active = true;
		bool destroyed;
		internal List<Component> components = new List<Component>();

		// A RectTransform among the components takes the place of the Transform, as on a UI object.
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Host.objects.Add(this);
			AddComponent(typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		internal override bool alive => !destroyed;
		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => alive && active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A method that no component has is skipped silently here; Unity by default logs an error
		/// when a message finds no receiver.
		/// </summary>
		public void SendMessage(string methodName) { foreach (Component c in components.ToArray()) c.Call(methodName); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is Transform && components.Count > 0) components[0] = c; else components.Add(c);
			return c;
		}

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		internal GameObject Clone() {
			GameObject g = new GameObject(name) { tag = tag, active = active };
			g.components.Clear();
			foreach (Component c in components) {
				// Components are copied field by field, so references to objects inside the
				// original still point at the original; Unity points them at the matching copies.
				Component k = c.Copy();
				k.gameObject = g;
				if (k is Transform t) { t.parent = null; t.children = new List<Transform>(); }
				if (k is MonoBehaviour m) m.started = false;
				g.components.Add(k);
			}
			foreach (Transform child in transform) child.gameObject.Clone().transform.SetParent(g.transform, false);
			return g;
		}

		internal void Kill() {
			destroyed = true;
			Host.objects.Remove(this);
			transform.parent?.children.Remove(transform);
			foreach (Transform child in transform) child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool alive => gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		internal Component Copy() => (Component)MemberwiseClone();
		internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(string methodName) => Host.Resume(this, (IEnumerator)Call(methodName));
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform>();

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);

		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Vector3 position {
			get => parent ? parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;

		Vector3 TransformPoint(Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent ? parent.TransformPoint(p) : p;
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			if (parent) p = parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
	}

	public class RectTransform : Transform {
	}

	// A pinhole camera, 800 by 600 pixels; z is the depth in front of it.
	public class Camera : Behaviour {
		/// <summary>
		/// Takes the first enabled camera on any active object; Unity's main camera is the first
		/// one tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

		public Vector3 WorldToScreenPoint(Vector3 p) {
			p = transform.InverseTransformPoint(p);
			return new Vector3(400 + 520 * p.x / p.z, 300 + 520 * p.y / p.z, p.z);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float d = Distance(current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	// Left-handed, y up; Euler angles turn about z, then x, then y.
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		static Quaternion Turn(float degrees, Vector3 axis) {
			float half = degrees * Mathf.Deg2Rad / 2, s = Mathf.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z) => Turn(y, new Vector3(0, 1, 0)) * Turn(x, new Vector3(1, 0, 0)) * Turn(z, new Vector3(0, 0, 1));
		public static Quaternion LookRotation(Vector3 forward) => Euler(-Degrees(Math.Asin(forward.y / forward.magnitude)), Degrees(Math.Atan2(forward.x, forward.z)), 0);

		public Vector3 eulerAngles { get {
			Vector3 f = this * new Vector3(0, 0, 1), u = this * new Vector3(0, 1, 0), r = this * new Vector3(1, 0, 0);
			return new Vector3(Wrap(Math.Asin(Math.Clamp(-f.y, -1, 1))), Wrap(Math.Atan2(f.x, f.z)), Wrap(Math.Atan2(r.y, u.y)));
		} }

		static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
		static float Wrap(double radians) => ((Degrees(radians) % 360) + 360) % 360;
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Min(float a, float b) => Math.Min(a, b);

		// A critically damped spring toward target, the shorter way round, its offset capped at maxSpeed * smoothTime.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed) {
			float offset = ((current - target) % 360 + 540) % 360 - 180;
			offset = Math.Clamp(offset, -maxSpeed * smoothTime, maxSpeed * smoothTime);
			float omega = 2 / smoothTime, dt = Time.deltaTime, decay = (float)Math.Exp(-omega * dt);
			float push = currentVelocity + omega * offset;
			currentVelocity = (currentVelocity - omega * push * dt) * decay;
			return current - offset + (offset + push * dt) * decay;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static float value => (float)generator.NextDouble();
		public static float Range(float min, float max) => min + value * (max - min);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// The host's part: the scene's objects and the frame loop.
	public static class Host {
		public static List<GameObject> objects = new List<GameObject>();
		public static float time;
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Clear() {
			objects.Clear();
			routines.Clear();
			time = 0;
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Step(0.02f);
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (MonoBehaviour b in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray()) {
				if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
				// Start runs just before the same behaviour's first Update, in list order, so
				// another behaviour may update before this Start; Unity runs all pending Starts
				// first, and Awake is never called here.
				if (!b.started) { b.started = true; b.Call("Start"); }
				b.Call("Update");
			}
			var waiting = routines;
			routines = new List<(MonoBehaviour, IEnumerator, float)>();
			foreach (var r in waiting) {
				if (!r.owner) continue;
				if (r.due < time) Resume(r.owner, r.routine); else routines.Add(r);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		/// <summary>
		/// The colour starts as all zeros with alpha 0; in Unity an Image starts white and opaque.
		/// </summary>
		public Color color;
		public float fillAmount = 1;
	}

	public class Text : Behaviour {
		public string text;
		public Color color;
	}
}
