// Stand-in for the Unity engine's frame loop, levels, time, input, physics and immediate-mode GUI.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static List<(MonoBehaviour owner, IEnumerator steps)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static int frames;
		static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
		static string loading;

		// The start registers how each level is built.
		public static void RegisterLevel(string name, System.Action build) { levels[name] = build; }

		public static void LoadLevel(string name) { loading = name; }

		// One frame: a level asked for in the last one is built, then Start, Update, the coroutines and
		// OnGUI run; destroyed objects leave at the end.
		public static void Step() {
			if(loading != null) {
				scene.ToList().ForEach(Remove);
				routines.Clear();
				frames = 0;
				levels[loading]();
				loading = null;
			}
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach(MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			// An object being destroyed still updates until the frame ends; a disabled behaviour does not.
			foreach(MonoBehaviour b in behaviours.Where(b => b.enabled)) b.Call("Update");
			foreach(var routine in routines.ToArray()) {
				if(routine.steps.Current is WaitForSeconds wait && wait.until > Time.timeSinceLevelLoad) continue;
				if(!routine.steps.MoveNext()) routines.Remove(routine);
			}
			GUI.drawn.Clear();
			foreach(MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started)) b.Call("OnGUI");
			destroying.ForEach(Remove);
			destroying.Clear();
			routines.RemoveAll(r => r.owner.destroyed);
			Input.released = false;
			frames++;
		}

		static void Remove(GameObject go) {
			go.transform.children.ToList().ForEach(child => Remove(child.gameObject));
			go.transform.parent = null;
			go.components.ForEach(c => c.Call("OnDestroy"));
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			scene.Remove(go);
		}
	}

	public static class Time {
		// 60 frames to a second.
		public static float timeSinceLevelLoad { get { return Application.frames / 60f; } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool released;

		public static bool GetMouseButtonUp(int button) { return released && button == 0; }

		// The start releases the left button at a screen point for the next frame.
		public static void ReleaseMouse(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			released = true;
		}
	}

	public static class Random {
		static System.Random source = new System.Random();
		public static float value { get { return (float)source.NextDouble(); } }
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class Physics {
		// Rays here point straight down, as the camera's do: the hit is the highest box under the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach(BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				Vector3 centre = box.transform.position, half = box.size * 0.5f;
				float distance = ray.origin.y - centre.y - half.y;
				if(System.Math.Abs(ray.origin.x - centre.x) <= half.x && System.Math.Abs(ray.origin.z - centre.z) <= half.z && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class GUIStyle { }

	public static class GUI {
		// What this frame drew, in screen rects from the top left, for the start to show.
		public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		// A rect inside a group is relative to it and clipped to it.
		static Rect Place(Rect r) {
			if(groups.Count == 0) return r;
			Rect g = groups.Peek();
			float x = g.x + System.Math.Max(r.x, 0), y = g.y + System.Math.Max(r.y, 0);
			float right = System.Math.Min(g.x + g.width, g.x + r.x + r.width), bottom = System.Math.Min(g.y + g.height, g.y + r.y + r.height);
			return new Rect(x, y, System.Math.Max(right - x, 0), System.Math.Max(bottom - y, 0));
		}

		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(("label", Place(position), text)); }

		public static void Box(Rect position, Texture image) { drawn.Add(("box", Place(position), "")); }

		// True in the frame in which the mouse is released inside it.
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect r = Place(position);
			drawn.Add(("button", r, text));
			float x = Input.mousePosition.x, y = Camera.main.pixelHeight - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
		}

		public static void BeginGroup(Rect position) { groups.Push(Place(position)); }

		public static void EndGroup() { groups.Pop(); }
	}
}
