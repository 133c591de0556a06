// Stand-in for the Unity engine: only what RoundGift and the example call, and the engine's
// own part for a script (Awake on AddComponent, Start before the first frame, Update on each
// frame, coroutines resumed when their WaitForSeconds has passed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public class Transform {
		Vector3 angles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}
		static float Wrap (float angle) { return (angle % 360 + 360) % 360; }
	}

	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public Transform transform = new Transform ();
		public GameObject (string name) { this.name = name; }
		/// <summary>
		/// Here this only sets the flag. Components on an inactive object still get Start and
		/// Update every frame, unlike Unity, which stops calling them.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : MonoBehaviour, new() {
			T component = new T ();
			component.gameObject = this;
			MonoBehaviour.all.Add (component);
			component.Call ("Awake");
			return component;
		}
	}

	public class MonoBehaviour {
		internal static List<MonoBehaviour> all = new List<MonoBehaviour> ();
		static List<(IEnumerator routine, float time)> waiting = new List<(IEnumerator, float)> ();
		bool started;
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		internal void Call (string method) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
		public void StartCoroutine (IEnumerator routine) {
			Resume (routine);
		}
		static void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				waiting.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		// The engine's frame loop: runs frames in real time for the given seconds.
		public static void Run (float seconds) {
			float end = Time.Now + seconds;
			while (Time.Now < end) {
				Time.time = Time.Now;
				foreach (MonoBehaviour component in all.ToArray ()) {
					if (!component.started) {
						component.started = true;
						component.Call ("Start");
					}
					component.Call ("Update");
				}
				foreach (var wait in waiting.ToArray ())
					if (wait.time <= Time.time) {
						waiting.Remove (wait);
						Resume (wait.routine);
					}
				Thread.Sleep (10);
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		static Stopwatch clock = Stopwatch.StartNew ();
		internal static float Now { get { return (float)clock.Elapsed.TotalSeconds; } }
		public static float time;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		public static string loadedLevelName;
		/// <summary>
		/// Only records the name and logs it. Unity would unload the current scene's objects and
		/// load the new one, whereas here every component keeps running.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log ("Load level " + name);
		}
	}

	// Keeps ints; Save writes them to the file that Open read them from.
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, int> prefs;
		public static void Open (string path) {
			file = path;
			prefs = File.Exists (path) ? File.ReadAllLines (path).Select (line => line.Split (' ')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}
		public static int GetInt (string key) { return prefs.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void Save () { File.WriteAllLines (file, prefs.Select (p => p.Key + " " + p.Value)); }
	}

	// Times one UDP datagram's round trip to the echo port of the address (in place of ICMP).
	public class Ping {
		public const int Port = 47007;
		public volatile bool isDone;
		public int time;
		public Ping (string address) {
			Stopwatch watch = Stopwatch.StartNew ();
			UdpClient socket = new UdpClient ();
			socket.Connect (address, Port);
			socket.Send (new byte[1], 1);
			socket.ReceiveAsync ().ContinueWith (answer => {
				time = answer.IsFaulted ? -1 : (int)watch.ElapsedMilliseconds;
				isDone = true;
			});
		}
	}
}

namespace UnityEngine.UI {
	public class Text {
		public string text;
	}
}
