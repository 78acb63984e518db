// A stand-in for the Unity engine: Component.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go == null ? null : go.transform; }
		}

		/// <summary>
		/// A component with no game object keeps a name of its own here; in Unity every component
		/// belongs to a game object, and its name is that object's.
		/// </summary>
		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set
			{
				if (go == null)
				{
					base.name = value;
				}
				else
				{
					go.name = value;
				}
			}
		}

		/// <summary>
		/// This stub has no CompareTag, which Unity's Component offers beside this property.
		/// </summary>
		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public bool active
		{
			get { return go.active; }
			set { go.active = value; }
		}

		public Component GetComponent(Type type)
		{
			return go.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return go.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return go.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return go.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return go.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return go.GetComponentsInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return go.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			return go.GetComponentInParent(type);
		}

		public T GetComponentInParent<T>()
		{
			return go.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			go.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessage(methodName, value, options);
		}

		/// <summary>
		/// Only this form is here; Unity's Component also takes a method name alone, with a value,
		/// or with options.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessageUpwards(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			go.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			go.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			go.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			go.BroadcastMessage(methodName, parameter, options);
		}

		// Old shortcuts

		public Rigidbody rigidbody
		{
			get { return go.rigidbody; }
		}

		public Renderer renderer
		{
			get { return go.renderer; }
		}

		public AudioSource audio
		{
			get { return go.audio; }
		}

		public Collider collider
		{
			get { return go.collider; }
		}

		public Light light
		{
			get { return go.light; }
		}

		public Animation animation
		{
			get { return go.animation; }
		}

		public Camera camera
		{
			get { return go.camera; }
		}

		public ParticleEmitter particleEmitter
		{
			get { return go.particleEmitter; }
		}

		public ParticleSystem particleSystem
		{
			get { return go.particleSystem; }
		}

		public GUIText guiText
		{
			get { return go.guiText; }
		}

		public GUITexture guiTexture
		{
			get { return go.guiTexture; }
		}
	}
}
