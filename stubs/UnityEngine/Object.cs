// Stand-in for the game engine's scene objects and components: only what the game's scripts and
// the start call. It renders nothing; colliders are boxes for the engine's overlap test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b){
			bool aDead = a is null || a.destroyed, bDead = b is null || b.destroyed;
			return aDead || bDead ? aDead && bDead : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object o){ return ReferenceEquals(this, o); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		/// <summary>
		/// Unlike Unity, this stub ignores the rotation, throws if given a component rather than a
		/// GameObject, and always makes the copy active even if the original was inactive.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform))){
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						object value = f.GetValue(pair.Key);
						Object inside;
						if (value is Object && copies.TryGetValue((Object)value, out inside)) value = inside;
						f.SetValue(pair.Value, value);
					}
			}
			copy.name = original.name + "(Clone)";
			copy.active = true;
			copy.transform.localPosition = position;
			Engine.Wake();
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies){
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.active = original.active;
			g.transform.localPosition = original.transform.localPosition;
			copies[original] = g;
			copies[original.transform] = g.transform;
			foreach (Component c in original.components.Skip(1)){
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				copies[c] = n;
			}
			foreach (Transform child in original.transform) Copy(child.gameObject, copies).transform.SetParent(g.transform);
			return g;
		}

		public static void Destroy(Object obj){ Engine.destroying.Add(obj); }

		public static void DestroyImmediate(Object obj){ Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj){ Engine.GameObjectOf(obj).transform.root.gameObject.kept = true; }

		public static Object FindObjectOfType(Type type){ return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type){
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name){
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal void Attach(Component c){
			c.gameObject = this;
			components.Add(c);
		}

		public static GameObject Find(string name){ return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public void SetActive(bool value){
			if (active == value) return;
			List<GameObject> live = Engine.Tree(this).Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (value) live = Engine.Tree(this).Where(g => g.activeInHierarchy).ToList();
			if (Engine.building || !Engine.objects.Contains(this)) return;
			foreach (MonoBehaviour m in live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) Engine.Toggle(m, value);
		}

		public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			Attach(c);
			Engine.Wake();
			return c;
		}

		public void SendMessage(string methodName, object value){
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>
		/// ParticleSystem.Play has an empty body here, so it never emits, while Unity starts the
		/// system.
		/// </summary>
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false){
			return Engine.Tree(gameObject).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && gameObject.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(string methodName){
			Engine.Step(new Engine.Routine { owner = this, name = methodName, routine = (IEnumerator)Engine.Call(this, methodName, null) });
		}

		public void StartCoroutine(IEnumerator routine){ Engine.Step(new Engine.Routine { owner = this, routine = routine }); }

		public void StopCoroutine(string methodName){ Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
	}

	// Position only: rotation and scale are not simulated.
	public class Transform : Component, IEnumerable {
		Vector3 local;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Quaternion rotation;

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 position {
			get { return parentTransform is null ? local : parentTransform.position + local; }
			set { local = parentTransform is null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value){
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
			parentTransform = value;
			if (!(value is null)) value.children.Add(this);
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public Vector3 forward { get { return Vector3.forward; } }

		public Transform FindChild(string childName){ return children.FirstOrDefault(c => c.name == childName); }

		public IEnumerator GetEnumerator(){ return children.ToList().GetEnumerator(); }

		public void Rotate(Vector3 axis, float angle){ }
	}

	public class Rigidbody : Component {
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>
		/// Moves the object at once, while Unity applies MovePosition in the next physics step.
		/// </summary>
		public void MovePosition(Vector3 value){ transform.position = value; }
	}

	public class Collider : Behaviour {
		public Vector3 size = Vector3.one;
	}

	public class MeshRenderer : Behaviour { }

	public class ParticleSystem : Component {
		public void Play(){ }
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true for good here, while Unity clears it when the clip ends.
		/// </summary>
		public void Play(){ isPlaying = true; }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Returns the first active Camera whatever its tag, while Unity takes an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
	}

	public class Collision {
		public GameObject gameObject;
	}
}
