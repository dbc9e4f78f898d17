// Stand-in for the Unity engine (UnityEngine), a host that is not rebuilt here: only the members
// that src/ calls, plus what a host needs to set the engine's state (screen, orientation, platform,
// input, frame time, quality) and read a result back. It keeps the live GameObjects of the scene
// in a list and calls no engine message by itself: the host calls Awake, Start, Update and the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Engine
	{
		// Empties the scene and sets the engine's state back as a new run has it.
		public static void Reset()
		{
			foreach (GameObject o in GameObject.scene.ToArray()) Object.DestroyImmediate(o);
			Screen.width = 1280;
			Screen.height = 720;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
			Input.touchCount = 0;
			Input.buttonsHeld.Clear();
			Time.deltaTime = 0;
			QualitySettings.SetQualityLevel(0);
			Application.openedURLs.Clear();
			Application.hasQuit = false;
			Shader.globalMatrices.Clear();
		}
	}

	public class Object
	{
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// False for null or for an object that was destroyed, as in the engine.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Unity defers this destruction to the end of the frame; here the object goes at once, so
		/// later code in the same frame already sees it as gone.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		// The delay is not modelled: the object goes at once.
		public static void Destroy(Object obj, float delay) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj) { if (obj) obj.OnDestroy(); }

		internal virtual void OnDestroy() { destroyed = true; }

		// No scene is loaded after the first, so every object already outlives a load.
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		// The components of that type on active objects, as an array of that type.
		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[]) result;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			scene.Add(this);
			AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform) components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Only sets the flag; unlike Unity, it sends no OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		// The object's own first, then its active children's, depth first.
		public Component[] GetComponentsInChildren(Type type)
		{
			IEnumerable<Component> own = components.Where(type.IsInstanceOfType);
			return own.Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.GetComponentsInChildren(type))).ToArray();
		}

		public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		// By class name, as "MeshParticleEmitter": the engine's classes and the scripts'.
		public Component AddComponent(string className)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UnityEngine." + className) ?? a.GetType(className)).First(t => t != null));
		}

		public Component AddComponent(Type type)
		{
			// Unlike Unity, no Awake or OnEnable runs on the new component, so the host has to
			// send those messages.
			Component component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Like the engine, finds only active objects.
		public static GameObject Find(string name) { return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		internal override void OnDestroy()
		{
			base.OnDestroy();
			scene.Remove(this);
			foreach (Transform child in transform.children.ToArray()) DestroyImmediate(child.gameObject);
			transform.parent = null;
			foreach (Component component in components) component.destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }

		internal override void OnDestroy()
		{
			base.OnDestroy();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		// Runs the coroutine through at once, nested coroutines included.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
				if (routine.Current is IEnumerator) StartCoroutine((IEnumerator) routine.Current);
			}
			return new Coroutine();
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// World position: the parents' positions added; rotation and scale are not modelled.
		public Vector3 position
		{
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			// Keeps the local position, whereas Unity's parent setter keeps the world position and
			// changes the local one.
			set
			{
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		private Material[] list = new Material[0];
		/// <summary>
		/// Copies only the array, so the Material objects are shared, whereas Unity's materials
		/// getter gives the renderer its own instances; sharedMaterials here returns the same list.
		/// </summary>
		public Material[] materials { get { return (Material[]) list.Clone(); } set { list = (Material[]) value.Clone(); } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		private T Get<T>(string key) { object value; return values.TryGetValue(key, out value) ? (T) value : default(T); }

		public void SetColor(string name, Color value) { values["color " + name] = value; }
		public Color GetColor(string name) { return Get<Color>("color " + name); }
		public void SetFloat(string name, float value) { values["float " + name] = value; }
		public float GetFloat(string name) { return Get<float>("float " + name); }
		public void SetTextureScale(string name, Vector2 value) { values["scale " + name] = value; }
		public Vector2 GetTextureScale(string name) { return Get<Vector2>("scale " + name); }
		public void SetTextureOffset(string name, Vector2 value) { values["offset " + name] = value; }
		public Vector2 GetTextureOffset(string name) { return Get<Vector2>("offset " + name); }
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public Matrix4x4 cameraToWorldMatrix;
		public Matrix4x4 worldToCameraMatrix;
	}

	public static class Shader
	{
		internal static readonly Dictionary<string, Matrix4x4> globalMatrices = new Dictionary<string, Matrix4x4>();

		public static void SetGlobalMatrix(string name, Matrix4x4 value) { globalMatrices[name] = value; }
		public static Matrix4x4 GetGlobalMatrix(string name) { Matrix4x4 value; globalMatrices.TryGetValue(name, out value); return value; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays no clip, and isPlaying never turns false again, whereas in Unity it ends when the
		/// clip does.
		/// </summary>
		public bool Play() { return isPlaying = true; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		internal byte[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		public byte[] EncodeToJPG(int quality)
		{
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
			return stream.ToArray();
		}
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public struct Particle
	{
		public float energy;
		public float startEnergy;
	}

	public class ParticleEmitter : Component
	{
		private Particle[] list = new Particle[0];
		public Particle[] particles { get { return (Particle[]) list.Clone(); } set { list = (Particle[]) value.Clone(); } }

		public void ClearParticles() { list = new Particle[0]; }
	}

	public class MeshParticleEmitter : ParticleEmitter { }

	public class ParticleRenderer : Renderer { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float) Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Matrix4x4
	{
		public Vector4 column0, column1, column2, column3;
		public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3) { this.column0 = column0; this.column1 = column1; this.column2 = column2; this.column3 = column3; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}

		public static implicit operator Color32(Color c) { return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		private static byte Byte(float value) { return (byte) Math.Round(Mathf.Clamp01(value) * 255); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// y is counted from the top: top is the upper edge, bottom the lower.
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float top { get { return y; } }
		public float bottom { get { return y + height; } }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;

		/// <summary>
		/// The fullscreen argument is ignored, unlike in Unity.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Input
	{
		public static int touchCount;
		public static readonly HashSet<string> buttonsHeld = new HashSet<string>();

		public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		// The platform that the run reports.
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static bool isPlaying = true;
		public static readonly List<string> openedURLs = new List<string>();
		public static bool hasQuit;

		// As in the editor: the working folder's Assets.
		public static string dataPath { get { return Directory.GetCurrentDirectory() + "/Assets"; } }

		/// <summary>
		/// Only records and prints the address; unlike Unity, it opens nothing.
		/// </summary>
		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// Only sets hasQuit and prints, and the run goes on until the host checks the flag,
		/// whereas Unity's player would close.
		/// </summary>
		public static void Quit()
		{
			hasQuit = true;
			Console.WriteLine("Quit");
		}
	}

	public static class QualitySettings
	{
		private static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		public static float Range(float min, float max) { return min + (float) generator.NextDouble() * (max - min); }
	}

	// Draws nothing: the renderer is not rebuilt.
	public static class GUI
	{
		public static void Box(Rect position, string text) { }
	}

	// A real HTTP GET through HttpClient, which honours the http_proxy setting.
	public class WWW
	{
		private readonly Task download;
		private byte[] data = new byte[0];
		private string failure;

		public WWW(string url) { download = Fetch(url); }

		private async Task Fetch(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient())
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					if (!response.IsSuccessStatusCode) failure = (int) response.StatusCode + " " + response.ReasonPhrase;
					else data = await response.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string error { get { download.Wait(); return failure; } }
		public byte[] bytes { get { download.Wait(); return data; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// Like the engine, bytes that are no picture give a small 8x8 texture.
		public Texture2D texture
		{
			get
			{
				try
				{
					ImageResult image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
					return new Texture2D(image.Width, image.Height) { pixels = image.Data };
				}
				catch (Exception)
				{
					return new Texture2D(8, 8);
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so AddComponent adds no required component, unlike Unity.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
