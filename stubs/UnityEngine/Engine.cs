// A stand-in for the Unity engine: Engine, the host-facing side: the frame loop, level loading, registered resources.
// Everything the engine does between frames lives here: messages by reflection, coroutines, invokes, destruction, copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		// Called with the level name when a level loads; it builds the level's objects.
		public static Action<string> SceneSetup;

		// The levels in build order; Application.loadedLevel is an index in it.
		public static string[] Levels;

		// Called by Reset: the runtime libraries that stand beside the engine (cInput) forget their state too.
		public static event Action Resetting;

		// True once the game called Application.Quit.
		public static bool QuitRequested
		{
			get { return Application.quitRequested; }
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		class Doomed
		{
			public Object target;
			public float due;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Doomed> doomed = new List<Doomed>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, List<MethodInfo>> receivers = new Dictionary<string, List<MethodInfo>>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		static float fixedTime;
		static bool focused;

		// ---- The host's side ----

		// Runs one frame.
		public static void Step()
		{
			if (Application.pendingLevel != null)
			{
				LoadLevel(Application.pendingLevel);
			}
			Time.frames++;
			// Both clocks move by the fixed Time.FrameLength each frame, whatever real time has
			// passed, unlike Unity, which measures the real time between frames and caps deltaTime
			// at Time.maximumDeltaTime.
			Time.realTime += Time.FrameLength;
			Time.frameDelta = Time.FrameLength * Time.timeScale;
			Time.gameTime += Time.frameDelta;

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.live && !mb.started)
				{
					mb.started = true;
					CallMessage(mb, "Start");
				}
			}
			// As the engine does when the game's window opens: the first frame's behaviours are told it has focus.
			if (!focused)
			{
				focused = true;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.live && !mb.destroyed)
					{
						Send(mb, "OnApplicationFocus", true, true);
					}
				}
			}
			while (Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= Time.gameTime)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Pass("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
				ResumeWaiting(true);
			}
			Pass("Update");
			ResumeRoutines();
			RunInvocations();
			Pass("LateUpdate");
			GUI.BeginFrame();
			Pass("OnGUI");
			GUI.EndFrame();
			ResumeWaiting(false);
			foreach (Doomed d in doomed.ToArray())
			{
				if (d.due <= Time.gameTime)
				{
					doomed.Remove(d);
					DestroyNow(d.target);
				}
			}
			Input.EndFrame();
		}

		// Loads a level now: destroys the objects not kept by DontDestroyOnLoad, then lets SceneSetup build the level.
		public static void LoadLevel(string name)
		{
			Application.pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
			{
				if (g && g.transform.parentTransform == null && !g.kept && !g.isAsset)
				{
					DestroyNow(g);
				}
			}
			Application.levelName = name;
			if (SceneSetup != null)
			{
				SceneSetup(name);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.live)
				{
					Send(mb, "OnLevelWasLoaded", Application.loadedLevel, true);
				}
			}
		}

		// Destroys everything and starts time again (for tests).
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g && g.transform.parentTransform == null)
				{
					DestroyNow(g);
				}
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invocations.Clear();
			doomed.Clear();
			Resources.assets.Clear();
			Time.Reset();
			fixedTime = 0f;
			focused = false;
			Application.levelName = "";
			Application.pendingLevel = null;
			Application.quitRequested = false;
			Input.SetMousePosition(Vector3.zero);
			Input.ResetInputAxes();
			GUI.Reset();
			Screen.SetResolution(1280, 720, false);
			AudioListener.pause = false;
			FreshStatics();
			if (Resetting != null)
			{
				Resetting();
			}
			// A new start reads the player prefs from their file.
			PlayerPrefs.values = null;
			// Instance ids count from the start again, whatever ran before (the game seeds Random with them: ShipStats,
			// HostileAIMovement, ShipOrbit), and shaders are found afresh (a first Find takes an id).
			Shader.found.Clear();
			Object.lastId = 0;
		}

		// A new start has fresh statics: the components' static fields go back to the values they held when first seen
		// (a singleton's instance to nothing, shared rects and bonus tables to their first values).
		static void FreshStatics()
		{
			string engine = typeof(Object).Assembly.GetName().Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic || !Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == engine))
				{
					continue;
				}
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = Array.FindAll(e.Types, t => t != null);
				}
				foreach (Type type in types)
				{
					if (!typeof(Object).IsAssignableFrom(type) || type.ContainsGenericParameters)
					{
						continue;
					}
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsInitOnly || field.IsLiteral)
						{
							continue;
						}
						object first;
						if (!firstStatics.TryGetValue(field, out first))
						{
							first = typeof(Object).IsAssignableFrom(field.FieldType) ? null : Copy(field.GetValue(null));
							firstStatics[field] = first;
						}
						field.SetValue(null, Copy(first));
					}
				}
			}
		}

		static readonly Dictionary<FieldInfo, object> firstStatics = new Dictionary<FieldInfo, object>();

		static object Copy(object value)
		{
			System.Array array = value as System.Array;
			return array == null ? value : array.Clone();
		}

		// Makes an asset answer Resources.Load(path). A GameObject given here leaves the scene and becomes a prefab.
		public static void RegisterResource(string path, Object asset)
		{
			Resources.assets[path] = asset;
			GameObject g = asset as GameObject;
			if (g != null && g.transform.parentTransform == null && !g.isAsset)
			{
				g.isAsset = true;
				Refresh(g);
			}
		}

		// A GameObject outside the scene, as a prefab: its components wake only in copies made by Instantiate.
		// Parent children to it before adding their components.
		public static GameObject CreatePrefab(string name)
		{
			return new GameObject(name, true);
		}

		// ---- Objects ----

		internal static void Register(GameObject g)
		{
			objects.Add(g);
		}

		static bool InScene(GameObject g)
		{
			return g && !g.Root.isAsset;
		}

		internal static Component Add(GameObject g, Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: " + type + " is not a component class");
				return null;
			}
			if (type == typeof(Transform))
			{
				return g.transform;
			}
			foreach (RequireComponentAttribute need in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
			{
				// Only the attribute's first type is added here; Unity adds every type that
				// RequireComponent names.
				if (need.m_Type0 != null && g.GetComponent(need.m_Type0) == null)
				{
					Add(g, need.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Refresh(mb);
			}
			return c;
		}

		static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Add(mb);
			}
		}

		internal static void ChangeActive(GameObject g, bool value)
		{
			g.activeSelfFlag = value;
			Refresh(g);
		}

		internal static void ParentChanged(Transform t)
		{
			Refresh(t.go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null)
			{
				Refresh(mb);
			}
		}

		// Brings the behaviours of a tree in line with their active state: Awake once, OnEnable/OnDisable on change.
		static void Refresh(GameObject g)
		{
			foreach (Transform t in g.transform.SelfAndDescendants())
			{
				foreach (Component c in t.go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						Refresh(mb);
					}
				}
			}
		}

		static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed)
			{
				return;
			}
			bool active = mb.go.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				CallMessage(mb, "Awake");
			}
			bool live = mb.go.activeInHierarchy && mb.enabledFlag && !mb.destroyed;
			if (live && !mb.live)
			{
				mb.live = true;
				CallMessage(mb, "OnEnable");
			}
			else if (!live && mb.live)
			{
				mb.live = false;
				CallMessage(mb, "OnDisable");
			}
			if (!mb.go.activeInHierarchy)
			{
				StopRoutines(mb, null);
			}
		}

		internal static void Keep(Object target)
		{
			GameObject g = target as GameObject;
			Component c = target as Component;
			if (g == null && c != null)
			{
				g = c.go;
			}
			// The object itself is marked, as the engine does: a child so marked survives a load once it is made a root
			// (the game marks a fleet and then takes it out of its parent).
			if (g)
			{
				g.kept = true;
			}
		}

		// ---- Destruction ----

		internal static void DestroyLater(Object obj, float delay)
		{
			if (obj)
			{
				Doomed d = new Doomed();
				d.target = obj;
				d.due = Time.gameTime + delay;
				doomed.Add(d);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (g != null)
			{
				DestroyTree(g);
			}
			else if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of " + c.name + ". Destroy the GameObject instead.");
			}
			else if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live)
				{
					mb.live = false;
					CallMessage(mb, "OnDisable");
				}
				if (mb != null && mb.awoken)
				{
					CallMessage(mb, "OnDestroy");
				}
				c.go.components.Remove(c);
				Forget(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject g)
		{
			List<Transform> tree = g.transform.SelfAndDescendants();
			if (g.transform.parentTransform != null)
			{
				g.transform.parentTransform.children.Remove(g.transform);
				g.transform.parentTransform = null;
			}
			foreach (Transform t in tree)
			{
				foreach (Component c in t.go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live)
					{
						mb.live = false;
						CallMessage(mb, "OnDisable");
					}
				}
			}
			foreach (Transform t in tree)
			{
				foreach (Component c in t.go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.destroyed)
					{
						CallMessage(mb, "OnDestroy");
					}
				}
			}
			foreach (Transform t in tree)
			{
				foreach (Component c in t.go.components.ToArray())
				{
					Forget(c);
				}
				objects.Remove(t.go);
				t.go.destroyed = true;
			}
		}

		// Lists are cleared before the flag is set: Object.Equals treats destroyed objects as equal to null.
		static void Forget(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Remove(mb);
				StopRoutines(mb, null);
				CancelInvokes(mb, null);
			}
			c.destroyed = true;
		}

		// ---- Finding ----

		internal static GameObject FindByPath(string path)
		{
			if (path.IndexOf('/') < 0)
			{
				foreach (GameObject g in objects)
				{
					if (g.name == path && g.activeInHierarchy)
					{
						return g;
					}
				}
				return null;
			}
			bool fromRoot = path.StartsWith("/", StringComparison.Ordinal);
			string trimmed = fromRoot ? path.Substring(1) : path;
			int cut = trimmed.IndexOf('/');
			string first = cut < 0 ? trimmed : trimmed.Substring(0, cut);
			foreach (GameObject g in objects)
			{
				if (g.name != first || !g.activeInHierarchy || (fromRoot && g.transform.parentTransform != null))
				{
					continue;
				}
				Transform t = cut < 0 ? g.transform : g.transform.Find(trimmed.Substring(cut + 1));
				if (t != null && t.go.activeInHierarchy)
				{
					return t.go;
				}
			}
			return null;
		}

		internal static GameObject[] FindByTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in objects)
			{
				if (g.tag == tag && g.activeInHierarchy)
				{
					found.Add(g);
				}
			}
			return found.ToArray();
		}

		internal static Object[] FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (!g.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(g))
				{
					found.Add(g);
				}
				foreach (Component c in g.components)
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		// An array whose element type is the asked type, so that the game's casts to that array type hold.
		internal static Component[] ToArray(List<Component> found, Type type)
		{
			Array result = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Component[])result;
		}

		// A component class by its name, from any loaded assembly or one that these reference (the standard assets are
		// loaded only once a script uses them by type, not by name).
		internal static Type TypeByName(string name)
		{
			Type found;
			if (typesByName.TryGetValue(name, out found))
			{
				return found;
			}
			if (typesByName.Count == 0)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (AssemblyName reference in a.GetReferencedAssemblies())
					{
						Assembly.Load(reference);
					}
				}
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && (found == null || t.Namespace == null))
					{
						found = t;
					}
				}
			}
			typesByName[name] = found;
			return found;
		}

		// ---- Messages ----

		static MethodInfo Message(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
				}
				messages[key] = m;
			}
			return m;
		}

		static void CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = Message(mb.GetType(), name);
			if (m != null)
			{
				Call(mb, m, null);
			}
		}

		static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
			{
				StartRoutine(mb, routine, null);
			}
		}

		// Calls one message on every behaviour of every active object given.
		static void Pass(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.live && mb.started && !mb.destroyed)
				{
					CallMessage(mb, name);
				}
			}
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets)
			{
				if (!g || !g.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Send(mb, name, value, hasValue))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// Calls a method by name with no argument or the one given; false if the behaviour has none that fits.
		static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			List<MethodInfo> found = Receivers(mb.GetType(), name);
			MethodInfo none = null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (none == null)
					{
						none = m;
					}
					continue;
				}
				object arg;
				if (hasValue && Fits(value, ps[0].ParameterType, out arg))
				{
					Call(mb, m, new object[] { arg });
					return true;
				}
				// With no value given and a single one-parameter receiver, this stub calls it with
				// the parameter type's default (0, false or null), unlike Unity, which logs that
				// the function requires a parameter and does not call it.
				if (!hasValue && found.Count == 1)
				{
					Call(mb, m, new object[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null });
					return true;
				}
			}
			if (none != null)
			{
				Call(mb, none, null);
				return true;
			}
			return false;
		}

		static bool Fits(object value, Type type, out object arg)
		{
			arg = value;
			if (value == null)
			{
				return !type.IsValueType;
			}
			if (type.IsInstanceOfType(value))
			{
				return true;
			}
			if (value is IConvertible && (type.IsPrimitive || type.IsEnum))
			{
				try
				{
					arg = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
					return true;
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		static List<MethodInfo> Receivers(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			List<MethodInfo> found;
			if (!receivers.TryGetValue(key, out found))
			{
				found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Members))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							found.Add(m);
						}
					}
				}
				receivers[key] = found;
			}
			return found;
		}

		// ---- Coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				return null;
			}
			if (!owner || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = name;
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static Coroutine StartRoutineByName(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			foreach (MethodInfo m in Receivers(owner.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 0 || Fits(value, ps[0].ParameterType, out arg) || !hasValue)
				{
					object[] args = ps.Length == 0 ? null : new object[] { arg };
					IEnumerator routine;
					try
					{
						routine = m.Invoke(owner, args) as IEnumerator;
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException);
						return null;
					}
					return StartRoutine(owner, routine, name);
				}
			}
			Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			return null;
		}

		// Stops the owner's routines: all, those started by the name, or the one routine given.
		internal static void StopRoutines(MonoBehaviour owner, string name, IEnumerator routine = null)
		{
			foreach (Coroutine c in routines)
			{
				if (c.owner == (object)owner && (routine != null ? c.routine == routine : name == null || c.methodName == name))
				{
					c.done = true;
				}
			}
		}

		// Runs a routine to its next yield and notes what it waits for.
		static void Advance(Coroutine c)
		{
			c.waitFor = null;
			c.resumeTime = -1f;
			c.waitFixed = false;
			c.waitEndOfFrame = false;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				// A routine that waited for this one goes on at once, in the same frame.
				foreach (Coroutine r in routines.ToArray())
				{
					if (!r.done && r.waitFor == c && r.owner)
					{
						Advance(r);
					}
				}
				return;
			}
			c.yieldFrame = Time.frames;
			object y = c.routine.Current;
			if (y is WaitForSeconds)
			{
				c.resumeTime = Time.gameTime + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForFixedUpdate)
			{
				c.waitFixed = true;
			}
			else if (y is WaitForEndOfFrame)
			{
				c.waitEndOfFrame = true;
			}
			else if (y is Coroutine)
			{
				c.waitFor = (Coroutine)y;
			}
			else if (y is IEnumerator)
			{
				c.waitFor = StartRoutine(c.owner, (IEnumerator)y, null);
			}
		}

		// Resumes the routines that wait for a frame, for game time, or for another routine.
		static void ResumeRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.waitFixed || c.waitEndOfFrame)
				{
					continue;
				}
				if (!c.owner)
				{
					c.done = true;
					continue;
				}
				bool ready;
				if (c.waitFor != null)
				{
					ready = c.waitFor.done;
				}
				else
				{
					ready = c.yieldFrame < Time.frames && (c.resumeTime < 0f || Time.gameTime >= c.resumeTime);
				}
				if (ready)
				{
					Advance(c);
				}
			}
			routines.RemoveAll(c => c.done);
		}

		static void ResumeWaiting(bool fixedStep)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.done && c.owner && (fixedStep ? c.waitFixed : c.waitEndOfFrame))
				{
					Advance(c);
				}
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			Invocation i = new Invocation();
			i.owner = owner;
			i.method = method;
			i.due = Time.gameTime + delay;
			i.repeat = repeat;
			invocations.Add(i);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (!invocations.Contains(i) || i.due > Time.gameTime || !i.owner.go.activeInHierarchy)
				{
					continue;
				}
				if (i.repeat < 0f)
				{
					invocations.Remove(i);
				}
				else
				{
					i.due += Math.Max(i.repeat, 0f);
					if (i.due <= Time.gameTime)
					{
						i.due = Time.gameTime + Time.FrameLength * 0.5f;
					}
				}
				MethodInfo m = Message(i.owner.GetType(), i.method);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
					continue;
				}
				Call(i.owner, m, null);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject g = original as GameObject;
			Component comp = original as Component;
			if (g == null && comp == null)
			{
				return original.CloneAsset();
			}
			GameObject source = g != null ? g : comp.go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			foreach (Transform t in source.transform.SelfAndDescendants())
			{
				GameObject c = new GameObject(t.go.name, t == source.transform);
				c.tag = t.go.tag;
				c.layer = t.go.layer;
				c.activeSelfFlag = t.go.activeSelfFlag;
				c.transform.localPosition = t.localPosition;
				c.transform.localRotation = t.localRotation;
				c.transform.localScale = t.localScale;
				map[t.go] = c;
				map[t] = c.transform;
				if (copy == null)
				{
					copy = c;
				}
				else
				{
					c.transform.parentTransform = (Transform)map[t.parentTransform];
					c.transform.parentTransform.children.Add(c.transform);
				}
				foreach (Component sc in t.go.components)
				{
					if (!(sc is Transform) && !sc.destroyed)
					{
						Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
						map[sc] = cc;
						Attach(c, cc);
					}
				}
			}
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyComponent(from, (Component)pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position.HasValue ? position.Value : source.transform.position;
			copy.transform.rotation = rotation.HasValue ? rotation.Value : source.transform.rotation;
			copy.isAsset = false;
			Refresh(copy);
			return g != null ? copy : (Object)map[comp];
		}

		static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
			{
				((Behaviour)to).enabledFlag = b.enabledFlag;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyFields(t, from, to, map, 0);
			}
		}

		// Copies what Unity would serialize: public fields; engine types copy all their fields.
		static void CopyFields(Type t, object from, object to, Dictionary<object, object> map, int depth)
		{
			bool engine = t.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in t.GetFields(Members))
			{
				// Private fields of game scripts are skipped even when marked SerializeField;
				// Unity serializes those and copies them on Instantiate.
				if (f.IsLiteral || (!engine && (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic)))
				{
					continue;
				}
				object value;
				if (CopyValue(f.GetValue(from), map, depth, out value))
				{
					// A game script's array that the prefab left unset is serialized as an empty one (of what Unity serializes).
					Type e = f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1 ? f.FieldType.GetElementType() : null;
					if (value == null && !engine && e != null && !e.IsArray && (e.IsValueType || e == typeof(string) || typeof(Object).IsAssignableFrom(e) || e.IsSerializable && IsGameType(e)))
					{
						value = Array.CreateInstance(e, 0);
					}
					f.SetValue(to, value);
				}
			}
		}

		// False when Unity would not copy a value of this kind (the copy keeps what its constructor gave).
		static bool CopyValue(object value, Dictionary<object, object> map, int depth, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return true;
			}
			Object o = value as Object;
			if (o != null)
			{
				object mapped;
				if (map.TryGetValue(o, out mapped))
				{
					copy = mapped;
				}
				return true;
			}
			Type type = value.GetType();
			if (type.IsValueType)
			{
				return true;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				if (array.Rank == 1)
				{
					for (int i = 0; i < a.Length; i++)
					{
						object element;
						if (CopyValue(a.GetValue(i), map, depth, out element))
						{
							a.SetValue(element, i);
						}
					}
				}
				copy = a;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object element;
					list.Add(CopyValue(item, map, depth, out element) ? element : item);
				}
				copy = list;
				return true;
			}
			if (type.IsSerializable && depth < 7 && IsGameType(type))
			{
				object c = RuntimeHelpers.GetUninitializedObject(type);
				ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null)
				{
					c = ctor.Invoke(null);
				}
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					CopyFields(t, value, c, map, depth + 1);
				}
				copy = c;
				return true;
			}
			return false;
		}

		static bool IsGameType(Type type)
		{
			string ns = type.Namespace ?? "";
			return type.Assembly != typeof(Object).Assembly && !ns.StartsWith("System", StringComparison.Ordinal) && !ns.StartsWith("Boo", StringComparison.Ordinal) && !ns.StartsWith("UnityScript", StringComparison.Ordinal) && !ns.StartsWith("Microsoft", StringComparison.Ordinal);
		}
	}
}
