// Stand-in for the Unity engine (UnityEngine): not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, dying; // dying: Destroy called, removed at the end of the frame
		internal string objName = "";
		internal virtual bool Dead { get { return destroyed; } }
		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string n) { objName = n; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.Dead, bn = (object)b == null || b.Dead;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && Dead; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// The rotation argument is ignored in this stub, unlike Unity, which gives the clone that
		/// rotation as well as the position.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Scene.Instantiate(original, position);
		}
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.dying) return;
			if (obj is GameObject g) Scene.MarkDying(g); else obj.dying = true;
			Scene.pendingDestroy.Add(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component c) c.go.keep = true;
			else if (target is GameObject g) g.keep = true;
		}
		internal Object RawClone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool self = true, prefab, keep;
		internal GameObject() { }
		public string tag { get; set; } = "Untagged";
		internal bool InHierarchy { get { return self && (tr.parent == null || tr.parent.go.InHierarchy); } }
		// Unity 4's old property: get = active in hierarchy, set = this object's own switch.
		public bool active
		{
			get { return InHierarchy; }
			set { if (self == value) return; self = value; Scene.Refresh(this); }
		}
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// When no live component matches, this stub may create and attach one of the asked
			// type, unlike Unity, which returns null.
			return Scene.AutoAddable(type) ? EngineHost.Add(this, type) : null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (var c in comps)
				for (var t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			var st = typeof(Object).Assembly.GetType(type) ?? typeof(Object).Assembly.GetType("UnityEngine." + type);
			// As with the Type overload, a name with no matching component can make this stub
			// attach a new one, where Unity returns null.
			return st != null && Scene.AutoAddable(st) ? EngineHost.Add(this, st) : null;
		}

		public static GameObject Find(string name) { return Scene.Find(name); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var r = new List<GameObject>();
			foreach (var g in Scene.objects) if (!g.Dead && g.tag == tag && g.InHierarchy) r.Add(g);
			return r.ToArray();
		}

		// Calls the method on the behaviours of this object and of its active children.
		public void BroadcastMessage(string methodName)
		{
			foreach (var c in comps.ToArray()) if (c is MonoBehaviour m && !m.Dead) m.Send(methodName, null, false);
			foreach (var ch in tr.children.ToArray()) if (ch.go.InHierarchy) ch.go.BroadcastMessage(methodName);
		}
		// Host use (the start program's `send` command).
		public void SendMessage(string methodName, object value = null)
		{
			bool any = false;
			foreach (var c in comps.ToArray()) if (c is MonoBehaviour m && !m.Dead) any |= m.Send(methodName, value, value != null);
			if (!any) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool Dead { get { return destroyed || go == null || go.destroyed; } }
		internal override string GetName() { return go.name; }
		internal override void SetName(string n) { go.name = n; }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public string tag { get { return go.tag; } }
		// Unity 4's old property: switches the whole GameObject.
		public bool active { get { return go.active; } set { go.active = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		internal virtual void Changed() { }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { if (on == value) return; on = value; Changed(); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live; // live: OnEnable done, receives updates
		public void StartCoroutine(IEnumerator routine) { Scene.StartCoroutine(this, routine); }

		// Brings Awake/OnEnable/OnDisable up to date with the object's state.
		internal override void Changed()
		{
			bool on = !Dead && !go.prefab && go.InHierarchy;
			if (on && !awoken)
			{
				if (Scene.building) { Scene.deferred.Add(this); return; }
				awoken = true;
				Send("Awake", null, false);
				on = !Dead && go.InHierarchy;
			}
			if (!on) Scene.StopCoroutines(this);
			bool en = on && enabled;
			if (en == live) return;
			live = en;
			Send(en ? "OnEnable" : "OnDisable", null, false);
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		// Calls a message method by name (public or not, in this class or a base); false when there is none.
		internal bool Send(string name, object arg, bool hasArg)
		{
			var key = (GetType(), name, hasArg);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = GetType(); t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = x.GetParameters().Length;
						if (x.Name != name || n > 1 || x.IsGenericMethod) continue;
						if (m == null || n == (hasArg ? 1 : 0)) m = x;
					}
				methods[key] = m;
			}
			if (m == null) return false;
			try { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null); }
			catch (Exception e) { Console.Error.WriteLine(GetType().Name + "." + name + ": " + e); }
			return true;
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = new Vector3(1f, 1f, 1f);
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		internal Vector3 lossyScale
		{
			get { if (parentT == null) return ls; var p = parentT.lossyScale; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); }
		}
		public Vector3 position
		{
			get
			{
				if (parentT == null) return lp;
				Vector3 p = parentT.position, s = parentT.lossyScale;
				// Only the parent's scale and position are applied here, unlike Unity, whose world
				// position also turns the local offset by the parent's rotation.
				return new Vector3(p.x + s.x * lp.x, p.y + s.y * lp.y, p.z + s.z * lp.z);
			}
			set
			{
				if (parentT == null) { lp = value; return; }
				Vector3 p = parentT.position, s = parentT.lossyScale;
				lp = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Setting the parent keeps the world position and scale, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 wp = position, ws = lossyScale;
				parentT?.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = wp;
				var s = parentT == null ? new Vector3(1f, 1f, 1f) : parentT.lossyScale;
				ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
				Scene.Refresh(go);
			}
		}
		internal Transform root { get { return parentT == null ? this : parentT.root; } }

		// The child of that name (or path), active or not; a missing one becomes a blank placeholder child.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				var next = t.children.Find(c => c.go.name == part && !c.Dead);
				// Unity returns null for a missing child; this stub creates one instead, so the
				// result is never null.
				t = next ?? EngineHost.Create(part, t).tr;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// An empty body in this stub, unlike Unity, which turns the transform by the given angles.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { }
	}

	// A running coroutine.
	internal sealed class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal int frame;
		internal double until;
	}
}
