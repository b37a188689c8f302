// Stand-in for the Unity engine (UnityEngine): not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Host API (not Unity's): the start program and the tests build scenes and run frames with it.
	public static class EngineHost
	{
		public static readonly List<string> Labels = new List<string>(); // GUI.Label texts of the last OnGUI pass
		public static bool QuitRequested;
		public static IEnumerable<GameObject> SceneObjects { get { return Scene.objects.FindAll(g => !g.Dead); } }
		public static IEnumerable<Component> ComponentsOf(GameObject go) { return go.comps.FindAll(c => !c.Dead); }

		public static void RegisterLevel(int index, Action builder) { Scene.levels[index] = builder; }
		public static GameObject Create(string name, Transform parent = null) { return Scene.New(name, parent, false); }
		public static GameObject CreatePrefab(string name) { return Scene.New(name, null, true); }

		public static Component Add(GameObject go, Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = go;
			go.comps.Add(c);
			Scene.Defaults(c);
			if (c is MonoBehaviour m) Scene.behaviours.Add(m);
			c.Changed();
			return c;
		}

		public static void Frame(float dt) { Scene.Frame(dt); }
		public static void PressKey(KeyCode k) { Input.nextKeys.Add(k); }
		public static void Click(float x, float y) { Input.nextClick = true; Input.nextPos = new Vector3(x, y, 0f); }

		public static void Reset()
		{
			foreach (var g in Scene.objects) g.destroyed = true;
			foreach (var g in Scene.prefabs) g.destroyed = true;
			Scene.objects.Clear(); Scene.prefabs.Clear(); Scene.behaviours.Clear(); Scene.routines.Clear();
			Scene.pendingDestroy.Clear(); Scene.deferred.Clear(); Scene.levels.Clear(); Scene.loads.Clear();
			Scene.building = false; Scene.frame = 0;
			Input.Clear();
			Labels.Clear();
			QuitRequested = false;
			Time.Reset();
			PlayerPrefs.Forget();
			Application.loading = false; Application.level = 0;
			AudioListener.volume = 1f;
		}
	}

	// The scene, the frame loop, levels and coroutines.
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>(), prefabs = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), deferred = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static readonly List<(int level, bool additive)> loads = new List<(int, bool)>();
		internal static bool building;
		internal static int frame;

		internal static GameObject New(string name, Transform parent, bool prefab)
		{
			var g = new GameObject { objName = name };
			g.tr = new Transform { go = g };
			g.comps.Add(g.tr);
			if (parent != null) { prefab = parent.go.prefab; g.tr.parentT = parent; parent.children.Add(g.tr); }
			g.prefab = prefab;
			(prefab ? prefabs : objects).Add(g);
			return g;
		}

		// Engine and tk2d component types (this assembly) are added blank when asked for; game classes never.
		internal static bool AutoAddable(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		// Null public fields get what Unity's serializer would give them.
#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] marks are what Unity's serializer reads
		internal static void Defaults(Component c)
		{
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.GetValue(c) != null) continue;
					var ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) { if (ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0); }
					else if (ft.IsClass && !ft.IsAbstract && ft != typeof(object) && (ft.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(ft)
						&& !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
					if (v != null) f.SetValue(c, v);
				}
		}
#pragma warning restore SYSLIB0050

		// Active object of that name or path; none at all -> blank placeholder; only inactive ones -> null.
		internal static GameObject Find(string path)
		{
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			bool any = false;
			foreach (var g in objects)
			{
				if (g.Dead || g.objName != parts[0]) continue;
				var t = g.tr;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.children.Find(c => c.go.objName == parts[i] && !c.Dead);
				if (t == null) continue;
				if (t.go.InHierarchy) return t.go;
				any = true;
			}
			if (any) return null;
			// When no object of that name exists at all, a blank root object is made here, unlike
			// Unity's GameObject.Find, which returns null when nothing matches.
			var root = objects.Find(g => !g.Dead && g.objName == parts[0]) ?? New(parts[0], null, false);
			var r = parts.Length == 1 ? root : root.tr.Find(string.Join("/", parts, 1, parts.Length - 1)).go;
			return r.InHierarchy ? r : null;
		}

		// Re-evaluates the behaviours of an object and its children after an (de)activation.
		internal static void Refresh(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour) c.Changed();
			foreach (var ch in g.tr.children.ToArray()) Refresh(ch.go);
		}

		internal static void MarkDying(GameObject g)
		{
			g.dying = true;
			foreach (var ch in g.tr.children) MarkDying(ch.go);
		}

		internal static Object Instantiate(Object original, Vector3 pos)
		{
			// A null original gives a new empty object named "New Game Object" at pos here, unlike
			// Unity, where Object.Instantiate throws an ArgumentException for a null original.
			if (original == null) { var p = New("New Game Object", null, false); p.tr.localPosition = pos; return p; }
			var src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var added = new List<Component>();
			var clone = CloneTree(src, null, map, added);
			clone.objName = src.objName + "(Clone)";
			clone.tr.localPosition = pos;
			foreach (var c in added) Remap(c, map);
			foreach (var c in added) c.Changed();
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> added)
		{
			var g = New(s.objName, parent, false);
			g.tag = s.tag; g.self = s.self;
			g.tr.localPosition = s.tr.localPosition; g.tr.localScale = s.tr.localScale;
			map[s] = g; map[s.tr] = g.tr;
			foreach (var c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var k = (Component)c.RawClone();
				k.go = g; k.destroyed = k.dying = false;
				if (k is MonoBehaviour m) { m.awoken = m.started = m.live = false; behaviours.Add(m); }
				g.comps.Add(k); map[c] = k; added.Add(k);
			}
			foreach (var ch in s.tr.children.ToArray()) if (!ch.Dead) CloneTree(ch.go, g.tr, map, added);
			return g;
		}

		// References into the original hierarchy now point into the clone.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Object[] a)
					{
						var b = (Object[])a.Clone();
						for (int i = 0; i < b.Length; i++) if (b[i] is Object e && map.TryGetValue(e, out var m)) b[i] = m;
						f.SetValue(c, b);
					}
				}
		}

		internal static void Frame(float dt)
		{
			frame++;
			Time.Advance(dt);
			Input.Advance();
			for (int i = 0; i < behaviours.Count; i++)
			{
				var b = behaviours[i];
				if (b.live && !b.started && !b.dying && !b.go.dying) { b.started = true; b.Send("Start", null, false); }
			}
			// FixedUpdate runs once per frame here, with the frame's own time step, unlike Unity,
			// which runs it zero or more times per frame on a fixed time step.
			if (Time.timeScale != 0f) Pass("FixedUpdate");
			Pass("Update");
			RunCoroutines();
			Pass("LateUpdate");
			EngineHost.Labels.Clear();
			// OnGUI runs once per frame here, unlike Unity, which calls it for layout and repaint
			// each frame and again for each input event; Labels therefore holds the texts of one
			// pass.
			Pass("OnGUI");
			EndOfFrame();
		}

		static void Pass(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.live && b.started && !b.dying && !b.go.dying) b.Send(message, null, false);
		}

		// Destroys, then level loads; the Awakes of a loaded level may destroy or load more.
		static void EndOfFrame()
		{
			do
			{
				while (pendingDestroy.Count > 0)
				{
					var list = pendingDestroy.ToArray();
					pendingDestroy.Clear();
					foreach (var o in list) Kill(o);
				}
				Clean();
				if (loads.Count > 0)
				{
					var (n, additive) = loads[0];
					loads.RemoveAt(0);
					Load(n, additive);
				}
			} while (loads.Count > 0 || pendingDestroy.Count > 0);
			Application.loading = false;
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var ch in g.tr.children.ToArray()) Kill(ch.go);
				g.destroyed = true;
				foreach (var c in g.comps.ToArray()) c.Changed();
				g.tr.parentT?.children.Remove(g.tr);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				c.destroyed = true;
				c.Changed();
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Clean()
		{
			objects.RemoveAll(g => g.destroyed);
			prefabs.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.Dead);
			routines.RemoveAll(r => r.owner.Dead);
		}

		static void Load(int n, bool additive)
		{
			if (!levels.TryGetValue(n, out var builder)) { Console.Error.WriteLine("Level " + n + " is not registered: nothing loaded"); return; }
			if (!additive)
			{
				foreach (var g in objects.ToArray()) if (g.tr.parentT == null && !g.keep) Kill(g);
				Clean();
				Application.level = n;
			}
			building = true;
			builder();
			building = false;
			var d = deferred.ToArray();
			deferred.Clear();
			foreach (var m in d) m.Changed();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			if (!owner.go.InHierarchy) { Console.Error.WriteLine("Coroutine not started: " + owner.name + " is inactive"); return; }
			var r = new Routine { owner = owner, it = it };
			if (Step(r)) routines.Add(r);
		}
		internal static void StopCoroutines(MonoBehaviour owner) { if (routines.Count > 0) routines.RemoveAll(r => r.owner == (object)owner); }

		// Runs the coroutine to its next yield; false when it has finished.
		static bool Step(Routine r)
		{
			try { if (!r.it.MoveNext()) return false; }
			catch (Exception e) { Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + e); return false; }
			r.frame = frame;
			r.until = r.it.Current is WaitForSeconds w ? Time.t + w.seconds : 0.0;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (var r in routines.ToArray())
			{
				if (!routines.Contains(r) || frame <= r.frame || Time.t < r.until) continue;
				if (!Step(r)) routines.Remove(r);
			}
		}
	}
}
