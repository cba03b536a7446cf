// Stand-in for the Unity engine's objects and components: a plain scene of game objects, no renderer.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		protected virtual Object Copy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return original.Copy(); }

		// The object leaves the scene at the end of the frame; a texture or material has nothing to free here.
		public static void Destroy(Object obj) {
			if(obj is GameObject go) Application.destroying.Add(go);
		}

		public static T[] FindObjectsOfType<T>() { return Application.scene.SelectMany(go => go.components).OfType<T>().ToArray(); }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || a is null && b.destroyed || b is null && a.destroyed; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A prefab is made with inScene false: it neither runs nor is found.
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			transform = AddComponent<Transform>();
			if(inScene) Application.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Calls the method of that name, public or private, on each component that has one.
		public void SendMessage(string methodName) {
			foreach(Component c in components.ToArray()) c.Call(methodName);
		}

		public static GameObject Find(string name) { return Application.scene.FirstOrDefault(go => go.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Application.scene.Where(go => go.tag == tag).ToArray(); }

		protected override Object Copy() {
			GameObject copy = CopyUnder(null);
			copy.name = name + "(Clone)";
			return copy;
		}

		// Copies the object, its components and its children into the running scene.
		GameObject CopyUnder(Transform parent) {
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.CopyFor(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			Application.scene.Add(copy);
			foreach(Transform child in transform.children)
				child.gameObject.CopyUnder(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal void Call(string methodName) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal Component CopyFor(GameObject owner) {
			Component copy = (Component)Copy();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	// No rotation or scale: a position is the parent's plus the local one.
	public class Transform : Component {
		public Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// A new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class MonoBehaviour : Component {
		public bool enabled = true;

		// Runs the routine to its first yield; the frame loop runs the rest.
		public void StartCoroutine(IEnumerator routine) {
			if(routine.MoveNext()) Application.routines.Add((this, routine));
		}

		public static void print(object message) { System.Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.timeSinceLevelLoad + seconds; }
	}

	public class Renderer : Component {
		public Material material;

		// Each renderer gets its own material, as the engine gives it.
		protected override Object Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.material = (Material)Instantiate(material);
			return copy;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
		public int width, height;
	}

	// A new texture is white.
	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}

		public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
		// Nothing to upload without a graphics card.
		public void Apply(bool updateMipmaps) { }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

		protected override Object Copy() {
			Texture2D copy = (Texture2D)base.Copy();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}
	}

	public class Collider : Component { }

	// A box centred on its object.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// A view from straight above, centred on the camera: x runs right and z up the screen, 50 pixels a unit.
	public class Camera : Component {
		public readonly int pixelWidth = 800, pixelHeight = 600;
		const float scale = 50;

		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(pixelWidth / 2 + (p.x - c.x) * scale, pixelHeight / 2 + (p.z - c.z) * scale, c.y - p.y);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - pixelWidth / 2) / scale, c.y, c.z + (p.y - pixelHeight / 2) / scale), new Vector3(0, -1, 0));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		// No sound here: the clip's name is printed.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { System.Console.WriteLine("(sound: " + clip.name + ")"); }
	}
}
