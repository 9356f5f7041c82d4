// Stand-in for the Unity engine: the frame loop, scenes by name, messages by name, coroutines, Invoke and plain box physics.
// host/ registers the scenes, loads the first one and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float mf_frameTime = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public object wait;
			public float until;
			public int frame;
		}

		class Delayed
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		static Dictionary<string, Action> md_scenes = new Dictionary<string, Action>();
		internal static List<GameObject> ml_objects = new List<GameObject>();
		static List<GameObject> ml_built;
		static List<Routine> ml_routines = new List<Routine>();
		static List<Delayed> ml_invokes = new List<Delayed>();
		static List<KeyValuePair<Object, float>> ml_destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<(GameObject, GameObject), bool> md_contacts = new Dictionary<(GameObject, GameObject), bool>();
		internal static HashSet<(int, int)> ms_ignoredLayers = new HashSet<(int, int)>();
		internal static float mf_time;
		static int mi_frame;
		internal static string ms_scene = "";
		static string ms_nextScene;
		static AsyncOperation mop_loading;
		static string ms_loadingScene;
		public static bool quit;

		public static void RegisterScene(string name, Action build)
		{
			md_scenes[name] = build;
		}

		// Switches to the scene now: every object that DontDestroyOnLoad did not keep goes.
		public static void LoadScene(string name)
		{
			if (!md_scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in ml_objects.ToArray())
			{
				if (!go.mb_keep && go.transform.parent == null)
					DestroyNow(go);
			}
			ms_scene = name;
			ml_built = new List<GameObject>();
			build();
			List<GameObject> built = ml_built;
			ml_built = null;
			foreach (GameObject go in built)
			{
				if (!go.mb_destroyed && go.activeInHierarchy)
					Enable(go);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / mf_frameTime);
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		public static GameObject Find(string name)
		{
			return Find(go => go.name == name);
		}

		// Calls the method by name on every script of the object that has it, the argument converted to its parameter type.
		public static bool Send(GameObject go, string method, string argument)
		{
			return SendMessage(go, method, argument, true);
		}

		internal static GameObject Find(Func<GameObject, bool> match)
		{
			foreach (GameObject go in ml_objects)
			{
				if (go.activeInHierarchy && match(go))
					return go;
			}
			return null;
		}

		internal static void Register(GameObject go)
		{
			ml_objects.Add(go);
			if (ml_built != null)
				ml_built.Add(go);
		}

		static bool Building
		{
			get { return ml_built != null; }
		}

		static List<MonoBehaviour> Scripts(GameObject go)
		{
			return go.ml_components.OfType<MonoBehaviour>().ToList();
		}

		static void Enable(GameObject go)
		{
			foreach (MonoBehaviour mb in Scripts(go))
			{
				if (mb.mb_destroyed || !mb.enabled)
					continue;
				if (!mb.mb_awoken)
				{
					mb.mb_awoken = true;
					Call(mb, "Awake");
				}
				Call(mb, "OnEnable");
			}
		}

		static void Disable(GameObject go)
		{
			foreach (MonoBehaviour mb in Scripts(go))
			{
				if (mb.mb_awoken && mb.enabled)
					Call(mb, "OnDisable");
			}
			ml_routines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static void Activated(GameObject go, bool active)
		{
			if (Building || go.mb_destroyed)
				return;
			if (active && go.activeInHierarchy)
				Enable(go);
			else if (!active)
				Disable(go);
		}

		internal static void Added(Component component)
		{
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb == null || Building || !component.gameObject.activeInHierarchy)
				return;
			mb.mb_awoken = true;
			Call(mb, "Awake");
			Call(mb, "OnEnable");
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject go = new GameObject(original.name + "(Clone)");
			go.tag = original.tag;
			go.layer = original.layer;
			go.transform.localScale = original.transform.localScale;
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (Component component in original.ml_components)
			{
				Component copy = (Component)component.Copy();
				copy.Attach(go);
				if (copy is MonoBehaviour mb)
				{
					mb.mb_awoken = false;
					mb.mb_started = false;
				}
				go.ml_components.Add(copy);
			}
			if (!Building)
				Enable(go);
			return go;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj)
				ml_destroys.Add(new KeyValuePair<Object, float>(obj, mf_time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.mb_destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.ml_children.ToArray())
					DestroyNow(child.gameObject);
				if (go.activeInHierarchy)
					Disable(go);
				go.mb_destroyed = true;
				foreach (Component component in go.ml_components)
					component.mb_destroyed = true;
				go.transform.mb_destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.ml_children.Remove(go.transform);
				ml_objects.Remove(go);
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour mb && mb.mb_awoken && mb.enabled && component.gameObject.activeInHierarchy)
					Call(mb, "OnDisable");
				component.mb_destroyed = true;
				component.gameObject.ml_components.Remove(component);
			}
			else
				obj.mb_destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			ml_invokes.Add(new Delayed { owner = owner, method = method, due = mf_time + delay });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine };
			if (Advance(r))
				ml_routines.Add(r);
		}

		// Runs the routine to its next yield; false when it has ended.
		static bool Advance(Routine r)
		{
			try
			{
				if (!r.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(r.owner, "coroutine", e);
				return false;
			}
			r.wait = r.routine.Current;
			r.frame = mi_frame;
			if (r.wait is WaitForSeconds w)
				r.until = mf_time + w.mf_seconds;
			return true;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds)
				return mf_time >= r.until - 0.0001f;
			if (r.wait is AsyncOperation op)
				return op.isDone;
			return mi_frame > r.frame;
		}

		static void Frame()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in ml_objects.ToArray())
			{
				if (go.activeInHierarchy)
					scripts.AddRange(Scripts(go));
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (Live(mb) && mb.mb_awoken && !mb.mb_started)
				{
					mb.mb_started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (Live(mb) && mb.mb_started)
					Call(mb, "Update");
			}
			foreach (Delayed d in ml_invokes.Where(d => d.due <= mf_time + 0.0001f).OrderBy(d => d.due).ToList())
			{
				ml_invokes.Remove(d);
				if (d.owner)
					Call(d.owner, d.method);
			}
			foreach (Routine r in ml_routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					ml_routines.Remove(r);
				else if (Ready(r) && !Advance(r))
					ml_routines.Remove(r);
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (Live(mb) && mb.mb_started)
					Call(mb, "LateUpdate");
			}
			// Physics runs after Update, Invoke, coroutines and LateUpdate, so OnTrigger and
			// OnCollision messages come at the end of the frame and scripts first see their effect
			// in the next Update. In Unity the physics step and its contact messages come before
			// Update.
			Physics.Step();
			mf_time += mf_frameTime;
			mi_frame++;
			foreach (KeyValuePair<Object, float> d in ml_destroys.Where(d => d.Value <= mf_time + 0.0001f).ToList())
			{
				ml_destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (mop_loading != null)
			{
				// Loading takes exactly five frames here. Progress reads 0.3, 0.6, 0.9 and 0.9,
				// then becomes 1 when mi_frames reaches 4 and the scene switches at the end of
				// that frame. In Unity the time depends on the loading work.
				mop_loading.progress = Math.Min(0.9f, mop_loading.progress + 0.3f);
				if (mop_loading.mi_frames++ >= 4)
				{
					mop_loading.isDone = true;
					mop_loading.progress = 1;
					ms_nextScene = ms_loadingScene ?? "";
					mop_loading = null;
				}
			}
			if (ms_nextScene != null)
			{
				string next = ms_nextScene;
				ms_nextScene = null;
				LoadScene(next);
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.mb_destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void RequestScene(string name)
		{
			ms_nextScene = name;
		}

		internal static AsyncOperation RequestSceneAsync(string name)
		{
			mop_loading = new AsyncOperation();
			ms_loadingScene = name;
			return mop_loading;
		}

		// Contacts between the boxes of active objects' enabled colliders: position, with localScale as the size;
		// a CharacterController's or CapsuleCollider's box from its center and height, never shorter than it is wide.
		// As in Unity, a contact with a destroyed object ends with no Exit message.
		internal static void StepPhysics()
		{
			List<GameObject> bodies = ml_objects.Where(go => go.activeInHierarchy && Collider(go) != null).ToList();
			Dictionary<(GameObject, GameObject), bool> now = new Dictionary<(GameObject, GameObject), bool>();
			for (int i = 0; i < bodies.Count; i++)
			{
				for (int j = i + 1; j < bodies.Count; j++)
				{
					GameObject a = bodies[i], b = bodies[j];
					if (ms_ignoredLayers.Contains((Math.Min(a.layer, b.layer), Math.Max(a.layer, b.layer))) || !Overlap(a, b))
						continue;
					now[(a, b)] = Collider(a).isTrigger || Collider(b).isTrigger;
				}
			}
			foreach (KeyValuePair<(GameObject, GameObject), bool> pair in now)
			{
				if (!md_contacts.ContainsKey(pair.Key))
					Contact(pair.Key.Item1, pair.Key.Item2, pair.Value, "Enter");
			}
			foreach (KeyValuePair<(GameObject, GameObject), bool> pair in md_contacts)
			{
				if (!now.ContainsKey(pair.Key))
					Contact(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
			}
			md_contacts = now;
		}

		static Collider Collider(GameObject go)
		{
			return go.ml_components.OfType<Collider>().FirstOrDefault(c => c.enabled && !c.mb_destroyed);
		}

		static Vector3 Box(GameObject go, out Vector3 size)
		{
			Transform t = go.transform;
			Collider body = Collider(go);
			Vector3 center = Vector3.zero;
			float height = 0;
			if (body is CharacterController controller)
				(center, height) = (controller.center, controller.height);
			else if (body is CapsuleCollider capsule)
				(center, height) = (capsule.center, capsule.height);
			size = new Vector3(t.localScale.x, t.localScale.y * Math.Max(1, height), t.localScale.z);
			return t.position + t.rotation * new Vector3(center.x * t.localScale.x, center.y * t.localScale.y, center.z * t.localScale.z);
		}

		static bool Overlap(GameObject a, GameObject b)
		{
			Vector3 d = Box(a, out Vector3 sa) - Box(b, out Vector3 sb);
			return Math.Abs(d.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
				&& Math.Abs(d.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(d.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
		}

		static void Contact(GameObject a, GameObject b, bool trigger, string phase)
		{
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
			{
				if (self.mb_destroyed || other.mb_destroyed)
					continue;
				if (trigger)
					SendMessage(self, "OnTrigger" + phase, other.ml_components.OfType<Collider>().FirstOrDefault(), false);
				else
					SendMessage(self, "OnCollision" + phase, new Collision { gameObject = other }, false);
			}
		}

		static Dictionary<(Type, string), MethodInfo[]> md_methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!md_methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				md_methods[(type, name)] = found;
			}
			return found;
		}

		static void Call(MonoBehaviour mb, string method)
		{
			SendMessage(mb, method, null, false);
		}

		internal static bool SendMessage(GameObject go, string method, object argument, bool publicOnly)
		{
			bool found = false;
			foreach (MonoBehaviour mb in Scripts(go))
			{
				if (!mb.mb_destroyed)
					found |= SendMessage(mb, method, argument, publicOnly);
			}
			return found;
		}

		static bool SendMessage(MonoBehaviour mb, string method, object argument, bool publicOnly)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), method))
			{
				if (publicOnly && !m.IsPublic)
					continue;
				ParameterInfo[] parameters = m.GetParameters();
				if ((parameters.Length == 0 && argument != null) || (parameters.Length == 1 && argument == null && !parameters[0].HasDefaultValue))
					continue;
				object[] args = new object[parameters.Length];
				try
				{
					if (parameters.Length == 1)
						args[0] = argument == null ? parameters[0].DefaultValue : Convert(argument, parameters[0].ParameterType);
				}
				catch (Exception)
				{
					Debug.LogError("Cannot pass '" + argument + "' to " + mb.GetType().Name + "." + method);
					return true;
				}
				try
				{
					m.Invoke(mb, args);
				}
				catch (TargetInvocationException e)
				{
					Report(mb, method, e.InnerException);
				}
				return true;
			}
			return false;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type.IsEnum)
				return Enum.Parse(type, value.ToString(), true);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static void Report(MonoBehaviour mb, string method, Exception e)
		{
			Debug.LogError(e.GetType().Name + " in " + mb.GetType().Name + "." + method + ": " + e.Message);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts the fixed 0.02 s. In Unity, deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime
		{
			get { return Engine.mf_frameTime; }
		}
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
	}

	public static class Physics
	{
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			(int, int) pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore)
				Engine.ms_ignoredLayers.Add(pair);
			else
				Engine.ms_ignoredLayers.Remove(pair);
		}

		internal static void Step()
		{
			Engine.StepPhysics();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[error] " + message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName
		{
			get { return Engine.ms_scene; }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.RequestSceneAsync(name);
		}

		/// <summary>
		/// Only prints the URL, where Unity would hand it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}

		/// <summary>
		/// Sets quit, which stops Engine.Run and makes Runner.Do return false. A Unity build closes
		/// the application instead.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application quit");
			Engine.quit = true;
		}
	}

	public class WaitForSeconds
	{
		internal float mf_seconds;

		public WaitForSeconds(float seconds)
		{
			mf_seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal bool isDone;
		internal int mi_frames;

		public float progress { get; internal set; }
	}

	// Reads file URLs and plain paths; anything it can't read sets error.
	public class WWW
	{
		public string error;
		public Texture2D texture;

		/// <summary>
		/// Reads the file at once in the constructor and discards the bytes, so the texture is a
		/// new Texture2D that only carries the file's name. Unity's WWW loads in the background and
		/// fills the texture from the downloaded image.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
				System.IO.File.ReadAllBytes(path);
				texture = new Texture2D();
				texture.name = System.IO.Path.GetFileName(path);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
