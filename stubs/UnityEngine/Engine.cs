// Stand-in for the game engine's loop, levels, time, input, prefs and coroutines: what the game's
// scripts and the start call, run as engine.md in shared/ says. It renders and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public object wait;
			public float until;
			public int frame;
		}

		public static List<GameObject> objects = new List<GameObject>();
		public static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> destroying = new List<Object>();
		internal static bool building;
		internal static int pendingLevel = -1, frame;
		static float fixedTime;
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// Objects the start builds as templates: outside every level.
		public static GameObject Prefab(GameObject g){
			foreach (GameObject part in Tree(g)) objects.Remove(part);
			return g;
		}

		internal static IEnumerable<GameObject> Tree(GameObject g){
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		internal static GameObject GameObjectOf(Object o){ return o is Component ? ((Component)o).gameObject : (GameObject)o; }

		static IEnumerable<MonoBehaviour> Scripts(){
			return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		// Calls a message by name, whatever its access; returns what it returned.
		internal static object Call(MonoBehaviour m, string message, object value){
			Tuple<Type, string> key = Tuple.Create(m.GetType(), message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)){
				for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(i => i.Name == message);
				methods[key] = method;
			}
			if (method == null || m.destroyed) return null;
			try {
				return method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e){
				Debug.Log("Exception in " + m.GetType().Name + "." + message + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Toggle(MonoBehaviour m, bool on){
			if (on && !m.awoken){
				m.awoken = true;
				Call(m, "Awake", null);
			}
			if (m.enabled && !m.destroyed) Call(m, on ? "OnEnable" : "OnDisable", null);
			if (!on) routines.RemoveAll(r => r.owner == m);
		}

		// Awake and OnEnable for every script that has entered the scene active since the last time.
		internal static void Wake(){
			if (building) return;
			foreach (MonoBehaviour m in Scripts().Where(m => !m.awoken)) if (!m.destroyed && m.gameObject.activeInHierarchy) Toggle(m, true);
		}

		internal static void DestroyNow(Object o){
			GameObject g = GameObjectOf(o);
			if (g.destroyed) return;
			foreach (GameObject part in Tree(g).ToList()){
				foreach (Component c in part.components){
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", null);
					c.destroyed = true;
				}
				part.destroyed = true;
				objects.Remove(part);
			}
			g.transform.SetParent(null);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static void Step(Routine r){
			if (r.routine == null) return;
			if (!r.routine.MoveNext()){
				routines.Remove(r);
				return;
			}
			r.wait = r.routine.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
			if (!routines.Contains(r)) routines.Add(r);
		}

		static void Resume(Func<Routine, bool> due){
			foreach (Routine r in routines.ToList()){
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (due(r)) Step(r);
			}
		}

		static void Send(string message){
			foreach (MonoBehaviour m in Scripts()){
				if (!m.started && m.awoken && m.enabled && m.gameObject.activeInHierarchy){
					m.started = true;
					Call(m, "Start", null);
				}
			}
			foreach (MonoBehaviour m in Scripts()) if (m.enabled && m.started && m.gameObject.activeInHierarchy) Call(m, message, null);
		}

		// Two enabled colliders on active objects, one of them with a Rigidbody, whose boxes start to overlap.
		static void Overlaps(){
			List<Collider> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++){
					Collider a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
					// Here the boxes are axis-aligned around object positions and nothing is
					// pushed apart. Unity's physics resolves the contact, uses rotation, and also
					// sends OnCollisionStay and OnCollisionExit.
					if ((a.rigidbody == null && b.rigidbody == null) || Math.Abs(d.x) >= s.x || Math.Abs(d.y) >= s.y || Math.Abs(d.z) >= s.z) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			touching = now;
		}

		public static void Frame(float seconds){
			float end = Time.time + seconds * Time.timeScale;
			while (fixedTime + Time.fixedDeltaTime <= end){
				fixedTime += Time.fixedDeltaTime;
				Time.time = fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Overlaps();
				Resume(r => r.wait is WaitForFixedUpdate);
			}
			frame++;
			Time.time = end;
			Time.deltaTime = seconds * Time.timeScale;
			Send("Update");
			Resume(r => r.frame < frame && (r.wait is WaitForSeconds ? Time.time >= r.until : !(r.wait is WaitForFixedUpdate || r.wait is WaitForEndOfFrame)));
			Resume(r => r.wait is WaitForEndOfFrame);
			foreach (Object o in destroying.ToList()) DestroyNow(o);
			destroying.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		// Destroys what is not kept, builds the level, wakes it, then tells every script.
		public static void Load(int level){
			bool first = Application.loadedLevelName == null;
			pendingLevel = -1;
			foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(g);
			building = true;
			levels[level].Value();
			building = false;
			Application.loadedLevelName = levels[level].Key;
			Wake();
			if (!first) foreach (MonoBehaviour m in Scripts()) Call(m, "OnLevelWasLoaded", level);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(int index){ Engine.pendingLevel = index; }
		public static void LoadLevel(string name){ LoadLevel(Engine.levels.FindIndex(l => l.Key == name)); }
	}

	public static class Time {
		public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>
		/// This is a settable field here, so the start can tilt. Unity's acceleration is read-only
		/// and comes from the device.
		/// </summary>
		public static Vector3 acceleration;
		// The key the start holds down for one frame.
		public static string keyDown;

		public static bool GetKeyDown(KeyCode key){ return key.ToString() == keyDown; }
		public static bool GetKeyDown(string key){ return key == keyDown; }
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0){
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Here each set is written to the file at once. Unity holds changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value){
			Prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll(){
			Prefs.Clear();
			File.WriteAllLines(path, new string[0]);
		}
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Screen {
		/// <summary>
		/// The value is only stored here. Unity applies it to the device.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	// Nothing to draw on.
	public static class Gizmos {
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to){ }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public class WaitForEndOfFrame { }

	/// <summary>
	/// The bounds are dropped here, whereas Unity's attribute keeps them in its min and max fields.
	/// </summary>
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max){ }
	}

	/// <summary>
	/// The type is dropped here, so adding a script adds nothing more. Unity also adds the named
	/// component when a script carrying this attribute is added.
	/// </summary>
	public class RequireComponent : Attribute {
		public RequireComponent(Type type){ }
	}
}
