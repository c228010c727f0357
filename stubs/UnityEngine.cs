// Stand-in for the Unity engine: only what the game and the example call. Time moves only in RunFrames,
// which fires due invokes and sends Update to every enabled script.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : System.Attribute {}

	public struct Vector2 {
		public Vector2(float x, float y) {}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect { public float x; }

	public class Transform { public Vector3 position; }

	public static class Time { public static float time, deltaTime = 1f / 64; }

	public static class Random {
		static System.Random rng = new System.Random ();
		public static int Range(int min, int max) { return rng.Next (min, max); }
	}

	public class Behaviour {
		public bool enabled = true;
		public Transform transform = new Transform ();
	}

	public class BoxCollider2D : Behaviour {}

	public class MonoBehaviour : Behaviour {
		class Call { public MonoBehaviour who; public string name; public float due, rate; }
		static List<Call> calls = new List<Call> ();
		static List<MonoBehaviour> all = new List<MonoBehaviour> ();

		public MonoBehaviour() { all.Add (this); }

		// Calls a message method by name, private ones too.
		public void SendMessage(string name) {
			GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		public void Invoke(string name, float time) { InvokeRepeating (name, time, 0f); }

		public void InvokeRepeating(string name, float time, float rate) {
			calls.Add (new Call { who = this, name = name, due = Time.time + time, rate = rate });
		}

		public bool IsInvoking(string name) { return calls.Exists (c => c.who == this && c.name == name); }

		public void CancelInvoke(string name) { calls.RemoveAll (c => c.who == this && c.name == name); }

		public static void RunFrames(float seconds) {
			for (int n = (int)(seconds / Time.deltaTime + 0.5f); n > 0; n--) {
				Time.time += Time.deltaTime;
				// A call made earlier in the frame may have cancelled a later one.
				foreach (Call c in calls.FindAll (c => c.due < Time.time + 0.001f)) {
					if (!calls.Contains (c))
						continue;
					if (c.rate > 0f)
						c.due += c.rate;
					else
						calls.Remove (c);
					c.who.SendMessage (c.name);
				}
				foreach (MonoBehaviour b in all.FindAll (b => b.enabled))
					b.SendMessage ("Update");
			}
		}
	}
}
