// Stand-in for the Unity engine (UnityEngine): objects, components and scripts, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string ms_name;
		internal bool mb_destroyed;

		public virtual string name
		{
			get { return ms_name; }
			set { ms_name = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.mb_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The original is cast to GameObject, so passing a component throws
			// InvalidCastException here; Unity clones a component along with its GameObject.
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.mb_keep = true;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool mb_active = true;
		internal bool mb_keep;
		internal List<Component> ml_components = new List<Component>();
		Transform mt_transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			mt_transform = new Transform();
			mt_transform.Attach(this);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return mt_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		internal bool activeInHierarchy
		{
			get { return mb_active && !mb_destroyed && (mt_transform.parent == null || mt_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == mb_active)
				return;
			mb_active = value;
			Engine.Activated(this, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.Attach(this);
			ml_components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in ml_components)
			{
				if (component is T found && !component.mb_destroyed)
					return found;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Find(go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		GameObject mg_owner;

		internal void Attach(GameObject owner)
		{
			mg_owner = owner;
		}

		public GameObject gameObject
		{
			get { return mg_owner; }
		}

		public Transform transform
		{
			get { return mg_owner.transform; }
		}

		public override string name
		{
			get { return mg_owner.name; }
			set { mg_owner.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return mg_owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mb_awoken;
		internal bool mb_started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height;
	}

	public enum CollisionFlags
	{
		None = 0,
		Below = 4
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height;
		/// <summary>
		/// isGrounded and collisionFlags are public fields here that any code can write; in Unity
		/// they are read-only.
		/// </summary>
		public bool isGrounded;
		public CollisionFlags collisionFlags;

		// A flat ground at y = 0.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 next = transform.position + motion;
			isGrounded = next.y <= 0;
			if (isGrounded)
				next.y = 0;
			collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
			transform.position = next;
			return collisionFlags;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect
		{
			// Always 16:9 in this stub, while Unity's depends on the screen or viewport.
			get { return 16f / 9f; }
		}
	}

	public class Animator : Behaviour
	{
		internal string ms_trigger;

		public void SetTrigger(string name)
		{
			// Only records the last trigger name and nothing plays, unlike Unity's Animator, which
			// starts the transition.
			ms_trigger = name;
		}
	}

	public class AudioSource : Behaviour
	{
		internal int mi_plays;

		public void Play()
		{
			mi_plays++;
			Console.WriteLine("(sound) " + name);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	// Prints `name: texture` when its texture changes, as a Text does.
	public class Material : Object
	{
		Texture mtex_main;

		public Texture mainTexture
		{
			get { return mtex_main; }
			set
			{
				if (value == mtex_main)
					return;
				mtex_main = value;
				Console.WriteLine(name + ": " + (value ? value.name : "none"));
			}
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
