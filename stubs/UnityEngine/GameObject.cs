// A stand-in for the Unity engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool kept;
		Transform trans;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.Register(this);
		}

		// Makes a GameObject that lives outside the scene, as a prefab does (used by Engine).
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return trans; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag)
				{
					return false;
				}
				Transform p = trans.parentTransform;
				return p == null ? !isAsset : p.go.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			Engine.ChangeActive(this, value);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in trans.SelfAndDescendants())
			{
				t.go.SetActive(state);
			}
		}

		internal GameObject Root
		{
			get { return trans.root.go; }
		}

		// Components

		public Component AddComponent(Type componentType)
		{
			return Engine.Add(this, componentType);
		}

		public Component AddComponent(string className)
		{
			Type t = Engine.TypeByName(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: no component class named " + className);
				return null;
			}
			return Engine.Add(this, t);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.Add(this, typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			Type t = Engine.TypeByName(type);
			return t == null ? null : GetComponent(t);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return Engine.ToArray(found, type);
		}

		public T[] GetComponents<T>()
		{
			return (T[])(object)GetComponents(typeof(T));
		}

		void Collect(Type type, List<Component> found)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					found.Add(c);
				}
			}
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (Transform t in trans.SelfAndDescendants())
			{
				if (t.go.activeInHierarchy)
				{
					Component c = t.go.GetComponent(type);
					if (c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (Transform t in trans.SelfAndDescendants())
			{
				if (includeInactive || t.go.activeInHierarchy)
				{
					t.go.Collect(type, found);
				}
			}
			return Engine.ToArray(found, type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return (T[])(object)GetComponentsInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = trans; t != null; t = t.parentTransform)
			{
				if (t.go.activeInHierarchy)
				{
					Component c = t.go.GetComponent(type);
					if (c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		// Messages

		public void SendMessage(string methodName)
		{
			Engine.Send(new GameObject[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(new GameObject[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(new GameObject[] { this }, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(new GameObject[] { this }, methodName, value, true, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> targets = new List<GameObject>();
			for (Transform t = trans; t != null; t = t.parentTransform)
			{
				targets.Add(t.go);
			}
			Engine.Send(targets, methodName, value, true, options);
		}

		public void BroadcastMessage(string methodName)
		{
			Broadcast(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			Broadcast(methodName, parameter, true, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Broadcast(methodName, null, false, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Broadcast(methodName, parameter, true, options);
		}

		void Broadcast(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			List<GameObject> targets = new List<GameObject>();
			foreach (Transform t in trans.SelfAndDescendants())
			{
				targets.Add(t.go);
			}
			Engine.Send(targets, methodName, value, hasValue, options);
		}

		// Finding

		public static GameObject Find(string name)
		{
			return Engine.FindByPath(name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, so FindGameObjectWithTag gives null,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.FindByTag(tag);
		}

		// Old shortcuts

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Light light
		{
			get { return GetComponent<Light>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public ParticleEmitter particleEmitter
		{
			get { return GetComponent<ParticleEmitter>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}
	}
}
