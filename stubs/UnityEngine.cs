// A plain stand-in for the Unity engine, not the engine: the members the scripts call and the
// player loop at a fixed step of 1/60 s. Nothing is drawn; the host registers and loads scenes,
// sets Input and runs Application.Frame.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}
	public struct Quaternion { public static Quaternion identity; }
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Object {
		public string name;
		// An object leaves the scene, a component leaves its object; anything else is let go.
		public static void Destroy (Object o) {
			// Removal takes effect at once here, unlike Unity, which destroys the object only
			// after the current Update loop.
			if (o is GameObject g) { g.dead = true; GameObject.all.Remove(g); }
			else if (o is Component c) c.gameObject.components.Remove(c);
		}
		/// <summary>
		/// The clone is active even when the prefab is inactive, ignores the rotation argument, and
		/// gets no scale or children, unlike Unity, which copies all of these.
		/// </summary>
		public static GameObject Instantiate (GameObject prefab, Vector3 position, Quaternion rotation) {
			GameObject g = new GameObject(prefab.name + "(Clone)");
			g.transform.position = position;
			foreach (Component c in prefab.components) g.Add(c.Copy());
			return g;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool dead;
		public Transform transform;
		public bool activeSelf = true;
		public GameObject (string name = "GameObject") { this.name = name; transform = new Transform { gameObject = this }; all.Add(this); }
		public T AddComponent<T> () where T : Component, new() => (T)Add(new T());
		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add(c);
			if (activeSelf) c.Wake();
			return c;
		}
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Deactivating calls no OnDisable and activating calls no OnEnable here, unlike Unity.
		/// </summary>
		public void SetActive (bool on) {
			activeSelf = on;
			if (on) foreach (Component c in components.ToArray()) c.Wake();
		}
		// Calls the method of that name, private ones too, on every component of the object.
		public void SendMessage (string method, object value = null) {
			foreach (Component c in components.ToArray()) c.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		bool awake;
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		internal void Wake () {
			if (!awake) { awake = true; Call("Awake"); }
		}
		internal void Call (string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
		internal Component Copy () {
			Component c = (Component)MemberwiseClone();
			c.awake = c.started = false;
			return c;
		}
	}
	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}
	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { owner = this, e = routine };
			if (r.Step()) Application.routines.Add(r);
		}
	}
	class Routine {
		public Component owner;
		public IEnumerator e;
		public float until;
		// Runs to the next yield; false once the routine has ended.
		public bool Step () {
			if (!e.MoveNext()) return false;
			// A WaitForEndOfFrame, like a null yield, resumes on the next frame here, while Unity
			// resumes it at the end of the same frame.
			until = Time.time + (e.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
			return true;
		}
	}
	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame { }

	// A box of the given size, centred on its object.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		internal bool Touches (Collider o) {
			Vector3 d = transform.position - o.transform.position, s = size + o.size;
			return System.Math.Abs(d.x) * 2 < s.x && System.Math.Abs(d.y) * 2 < s.y && System.Math.Abs(d.z) * 2 < s.z;
		}
	}
	public class Collision { public GameObject gameObject; }
	public class Camera : Component {
		public static Camera main;
		public float orthographicSize = 5;
		/// <summary>
		/// Camera.main is the last Camera constructed here, unlike Unity, which returns the enabled
		/// camera tagged MainCamera.
		/// </summary>
		public Camera () { main = this; }
	}
	public class AudioClip : Object { }
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool mute, isPlaying;
		public void Play () { isPlaying = true; Debug.Log("play " + clip.name); }
		public void Stop () { isPlaying = false; }
	}

	public enum TextureFormat { RGB24 }
	public class Texture2D : Object {
		int width, height;
		byte[] pixels;
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; pixels = new byte[width * height * 3]; }
		// There is no renderer, so the pixels stay blank.
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }
		public byte[] EncodeToPNG () {
			Debug.Log("EncodeToPNG " + width + " x " + height);
			MemoryStream s = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, s);
			return s.ToArray();
		}
	}

	public static class Time {
		/// <summary>
		/// Each frame is exactly 1/60 s here, unlike Unity, where deltaTime is the real time since
		/// the last frame.
		/// </summary>
		public static float deltaTime = 1 / 60F, time;
	}
	public enum KeyCode { Escape }
	// The host sets these for one frame.
	public static class Input {
		public static bool touch;
		public static KeyCode? key;
		public static bool GetKeyDown (KeyCode k) => key == k;
		public static bool GetMouseButtonDown (int button) => button == 0 && touch;
	}
	public static class Screen {
		public static int width = 640, height = 960;
	}
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
	public enum SystemLanguage { Chinese, English }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = System.AppContext.BaseDirectory + "Data";
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
		// Scene builders by name, registered by the host.
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		public static void LoadLevel (string name) {
			Debug.Log("LoadLevel " + name);
			foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
			scenes[name]();
		}
		// One frame: Start, Update, coroutines, LateUpdate, then new box contacts.
		public static void Frame () {
			Time.time += Time.deltaTime;
			Component[] live = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).ToArray();
			foreach (Component c in live.Where(c => !c.started)) { c.started = true; c.Call("Start"); }
			Send(live, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner.gameObject.dead || Time.time + 1e-4F >= r.until && !r.Step()) routines.Remove(r);
			Send(live, "LateUpdate");
			Collider[] cs = GameObject.all.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
					if (cs[i].Touches(cs[j]) && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j])))
						foreach ((Collider a, Collider b) in new[] { (cs[i], cs[j]), (cs[j], cs[i]) }) a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
			touching = now;
			Input.touch = false;
			Input.key = null;
		}
		static void Send (Component[] live, string method) {
			foreach (Component c in live) if (!c.gameObject.dead) c.Call(method);
		}
	}

	// Keeps each value in a file of its key's name under Application.dataPath.
	public static class PlayerPrefs {
		static string PathOf (string key) => Application.dataPath + "/" + key;
		public static float GetFloat (string key) => File.Exists(PathOf(key)) ? float.Parse(File.ReadAllText(PathOf(key)), CultureInfo.InvariantCulture) : 0;
		public static void SetFloat (string key, float value) {
			Directory.CreateDirectory(Application.dataPath);
			File.WriteAllText(PathOf(key), value.ToString(CultureInfo.InvariantCulture));
		}
	}
	public static class Random {
		static System.Random r = new System.Random();
		public static int Range (int min, int max) => r.Next(min, max);
	}
	public static class Debug {
		public static void Log (object message) => System.Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + message);
	}
	// Stands for the game's native Android activity (ads, share, rating, leaderboard, quit).
	public class AndroidJavaClass {
		string name;
		public AndroidJavaClass (string name) { this.name = name; }
		public void CallStatic (string method, params object[] args) => Debug.Log(name + "." + method + "(" + string.Join(", ", args) + ")");
	}
}
