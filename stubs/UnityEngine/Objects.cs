// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, with the engine's null rule for destroyed objects, cloning and
// messages. Not the engine: only what the scripts and a host call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		/// <summary>
		/// Every instance field of the type and its bases below Component is copied, private and
		/// unserialized ones too, and values that are neither an Object nor an array, such as
		/// lists, are shared with the original; Unity's Instantiate copies only serialized fields
		/// and gives the clone its own lists and serializable objects.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Takes effect once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, Time.time + t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = ObjectOf(original);
			var map = new Dictionary<Object, Object>();
			GameObject copy = Cloner.CloneTree(source, map);
			Cloner.CopyFields(map);
			copy.name = source.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AddToScene(copy);
			return original is GameObject ? copy : map[original];
		}
		static GameObject ObjectOf(Object o)
		{
			if (o is GameObject) return (GameObject)o;
			if (o is Component) return ((Component)o).gameObject;
			throw new ArgumentException("The Object to instantiate is null.");
		}
	}

	static class Cloner
	{
		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = copy.AddComponent(c.GetType());
				map[c] = n;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParentLocal(ct);
			}
			return copy;
		}

		/// <summary>Copies the field values of each cloned component; references into the cloned
		/// hierarchy point at the clone.</summary>
		internal static void CopyFields(Dictionary<Object, Object> map)
		{
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsDefined(typeof(NonClonedAttribute), false)) continue;
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	/// <summary>Marks an engine-internal field that a clone does not copy.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	sealed class NonClonedAttribute : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		public string tag = "Untagged";
		public int layer;

		/// <summary>A new object in the scene, with a Transform.</summary>
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			if (addToScene) Engine.AddToScene(this);
		}

		public GameObject gameObject { get { return this; } }
		/// <summary>As in the engine, a destroyed object's transform can no longer be read.</summary>
		public Transform transform
		{
			get
			{
				if (destroyed) throw new MissingReferenceException("The GameObject " + name + " has been destroyed but is still being accessed.");
				return (Transform)components[0];
			}
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			c.name = name;
			components.Add(c);
			if (type.IsDefined(typeof(RequireComponent), true))
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(r.type) == null) AddComponent(r.type);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		/// <summary>The first live scene object of that name.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole here, so a "/" path finds nothing, while Unity's
			// GameObject.Find follows such a path through the hierarchy.
			foreach (GameObject g in Engine.SceneObjects()) if (g.name == name) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject g in Engine.SceneObjects()) if (g.tag == tag) return g;
			return null;
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }
	}

	static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Calls every method of that name on the object's behaviours whose parameter takes
		/// the value as the engine passes it (no number conversion).</summary>
		internal static void Send(GameObject target, string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in target.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				foreach (MethodInfo m in c.GetType().GetMethods(All))
				{
					if (m.Name != methodName) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0) { m.Invoke(c, null); received = true; break; }
					if (p.Length == 1 && (hasValue ? p[0].ParameterType.IsInstanceOfType(value) || (value == null && !p[0].ParameterType.IsValueType) : !p[0].ParameterType.IsValueType))
					{
						m.Invoke(c, new object[] { value });
						received = true;
						break;
					}
				}
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Calls an engine message (Start, Update, ...) on one behaviour, if it has it. As in
		/// the engine, an exception it throws is written to the console and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string methodName, object arg)
		{
			MethodInfo m = Find(b.GetType(), methodName);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (cache.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && s != typeof(MonoBehaviour) && m == null; s = s.BaseType)
				foreach (MethodInfo mi in s.GetMethods(All | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			cache[key] = m;
			return m;
		}
	}

	public class Component : Object
	{
		[NonCloned] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public AudioSource audio { get { return owner.audio; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }
		public Renderer renderer { get { return owner.renderer; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonCloned] internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public enum Space { World, Self }

	/// <summary>Position and rotation, local to the parent.</summary>
	public class Transform : Component
	{
		[NonCloned] internal Transform parentTransform;
		[NonCloned] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		/// <summary>What is set is normalised, as the engine does.</summary>
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = Quaternion.Normalize(parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>A direct child of that name.</summary>
		public Transform FindChild(string name)
		{
			// A "/" path is not followed here, while Unity's Transform.Find and FindChild walk
			// such a path down the hierarchy.
			foreach (Transform c in children) if (c.name == name && !c.destroyed) return c;
			return null;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = Quaternion.Normalize(localRotation * q);
			else rotation = q * rotation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
		}
		/// <summary>
		/// Transforms here have no scale, so only rotation and position apply, while Unity's
		/// TransformPoint also applies the transform's scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return rotation * p + position; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
	}

	/// <summary>Thrown when a destroyed object is still used, as the engine does.</summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
