// 替身:Unity 引擎的簡單替身,不是引擎本身。只有遊戲腳本呼叫的成員,
// 以及 example 與 tests 需要的:場景、每格的訊息、時鐘、PlayerPrefs 檔案。
// Engine 是替身自己的類別(不是 Unity 的 API):推進時鐘、點一下螢幕、清空場景。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 { x = v.x, y = v.y };
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		//跟 Unity 一樣,被摧毀的物件等於 null
		internal virtual bool Dead { get { return destroyed; } }

		static object Real (Object o) {
			return (object)o == null || o.Dead ? null : o;
		}

		public static bool operator == (Object a, Object b) {
			return ReferenceEquals (Real (a), Real (b));
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return base.Equals (o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		//複製物件,連同元件的欄位與 Transform
		public static T Instantiate<T> (T original) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.components.Clear ();
			// Only this object's components are copied, shallowly: children are not cloned and
			// fields keep pointing at the original's objects, whereas Unity clones the whole
			// hierarchy and repoints references within it.
			foreach (Component c in source.components) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour m) {
					m.jobs = new List<MonoBehaviour.Job> ();
					m.awake = m.shown = m.started = false;
				}
				copy.components.Add (k);
			}
			copy.activeSelf = source.activeSelf;
			return copy as T;
		}

		/// <summary>
		/// Destruction here is immediate and reaches neither child objects nor a single component,
		/// which stays attached; Unity defers it to the end of the frame and also removes
		/// components and children.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			Engine.scene.Remove (obj as GameObject);
			(obj as GameObject)?.Destroyed ();
		}

		//替身只有一個場景,不會換場景
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// No OnDisable is sent and OnEnable waits for the next Tick, while Unity calls them inside
		/// SetActive.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			//再顯示時要再收到 OnEnable
			if (!value)
				foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ())
					m.shown = false;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Awake is not called here but on the next frame, unlike Unity, which calls it during
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		//銷毀時,醒過的元件收到 OnDestroy
		internal void Destroyed () {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().Where (m => m.awake).ToArray ())
				m.Call ("OnDestroy");
		}

		public void SendMessage (string methodName) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToArray ())
				m.Call (methodName);
		}

		//只找場景裡顯示中的物件
		public static GameObject Find (string name) {
			return Engine.scene.Find (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Dead { get { return gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Vector3 position, localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Job {
			public float due, rate;
			public string method;
			public IEnumerator routine;
		}

		internal bool awake, shown, started;
		internal List<Job> jobs = new List<Job> ();

		bool Live { get { return gameObject.activeInHierarchy && !gameObject.destroyed; } }

		//照名字呼叫訊息,私有的也可以
		internal object Call (string method) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m == null ? null : m.Invoke (this, null);
		}

		//每一格:Awake、OnEnable、Start、Update,再跑到時的 Invoke 與協程
		internal void Tick () {
			if (!Live) {
				shown = false;
				return;
			}
			if (!awake) {
				awake = true;
				Call ("Awake");
			}
			if (!shown && Live) {
				shown = true;
				Call ("OnEnable");
			}
			if (!started && Live) {
				started = true;
				Call ("Start");
			}
			// enabled is never checked, so a disabled MonoBehaviour still gets Update, unlike in
			// Unity.
			if (Live)
				Call ("Update");
			foreach (Job j in jobs.ToArray ()) {
				// Coroutines and Invokes wait while the object is inactive and resume on
				// reactivation; Unity stops coroutines when the object is deactivated.
				if (!Live || Time.time < j.due)
					continue;
				jobs.Remove (j);
				if (j.routine != null) {
					Resume (j);
				} else {
					if (j.rate > 0) {
						j.due += j.rate;
						jobs.Add (j);
					}
					Call (j.method);
				}
			}
		}

		void Resume (Job j) {
			if (j.routine.MoveNext ()) {
				WaitForSeconds wait = j.routine.Current as WaitForSeconds;
				j.due = Time.time + (wait == null ? 0 : wait.seconds);
				jobs.Add (j);
			}
		}

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			jobs.Add (new Job { due = Time.time + time, rate = repeatRate, method = methodName });
		}

		public void StartCoroutine (string methodName) {
			Resume (new Job { routine = (IEnumerator)Call (methodName) });
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Animator : Behaviour {
		public string state;//最後播放的狀態

		public void Play (string stateName, int layer, float normalizedTime) {
			state = stateName;
		}
	}

	public class AudioClip : Object {
	}

	//沒有音效裝置,只印出音效名字
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("[sound] " + clip.name);
		}
	}

	//整數存在純文字檔 key=value,重開遊戲後還在
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs;

		static string Path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, int> All {
			get {
				if (prefs == null)
					prefs = File.Exists (Path) ? File.ReadAllLines (Path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}

		public static int GetInt (string key) {
			int value;
			All.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			All [key] = value;
			File.WriteAllLines (Path, All.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			All.Clear ();
			File.Delete (Path);
		}
	}

	public static class Time {
		public static float time { get { return Engine.frames * Engine.Frame; } }
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.mouse; } }

		/// <summary>
		/// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Engine.click;
		}
	}

	//固定的正交攝影機:螢幕 720x1280 像素,畫面高 10 單位,攝影機在 z = -10
	public class Camera {
		public static Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return new Vector3 ((p.x - 360) / 128, (p.y - 640) / 128, p.z - 10);
		}
	}

	public static class Application {
		public static void OpenURL (string url) {
			Console.WriteLine ("[open] " + url);
		}

		public static void Quit () {
			Console.WriteLine ("[quit]");
			Engine.quit = true;
		}
	}

	//替身自己的類別:時鐘、輸入與場景
	public static class Engine {
		public const float Frame = 1 / 64f;//一格的秒數
		public static List<GameObject> scene = new List<GameObject> ();
		public static int frames;
		public static bool quit;//Application.Quit 之後為 true
		internal static bool click;
		internal static Vector3 mouse;

		//一格一格地讓 seconds 秒過去
		public static void Run (float seconds) {
			for (int n = (int)Math.Ceiling (seconds / Frame); n > 0; n--) {
				frames++;
				foreach (GameObject g in scene.ToArray ())
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToArray ())
						m.Tick ();
				click = false;
			}
		}

		//在螢幕像素 (x, y) 按一下滑鼠,持續一格
		public static void Click (float x, float y) {
			click = true;
			mouse = new Vector3 (x, y, 0);
			Run (Frame);
		}

		//不在場景裡跑的物件 (prefab)
		public static GameObject Prefab (GameObject g) {
			scene.Remove (g);
			return g;
		}

		//清空場景,重新開始
		public static void Reset () {
			foreach (GameObject g in scene)
				g.destroyed = true;
			foreach (GameObject g in scene.ToArray ())
				g.Destroyed ();
			scene.Clear ();
			quit = false;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;//場景設定的點擊動作
	}
}

namespace UnityEngine.EventSystems {

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}

	public class PointerEventData {
	}
}
