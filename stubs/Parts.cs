// Stand-in for the Unity engine (UnityEngine): the state holders (animator, audio, light,
// material, renderer, camera), the input the host sets, and PlayerPrefs kept in a file that the
// PLAYERPREFS_FILE environment variable names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>
		/// Does nothing, unlike Unity, where the trigger parameter is set on the animator's
		/// controller; Rebind below is empty too.
		/// </summary>
		public void SetTrigger(string name) { }
		public void Rebind() { }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Shader : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets the flag and makes no sound; unlike Unity, isPlaying stays true after a
		/// clip that does not loop ends, until Stop is called.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Light : Behaviour { public Color color = Color.white; }
	public class Camera : Behaviour { public float fieldOfView = 60f; }
	public class ParticleEmitter : Component { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
		public void SetVector(string name, Vector4 value) => vectors[name] = value;
	}

	public class Renderer : Component
	{
		public Material material;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
		public static Material skybox;
	}

	public enum KeyCode { None, Space, LeftControl }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>The device tilt, as the host sets it.</summary>
		public static Vector3 acceleration;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

		/// <summary>For the host: the key is down for the next frame.</summary>
		public static void PressKey(KeyCode key) => down.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		internal static void EndFrame() => down.Clear();
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		static Store store;

		/// <summary>The file the values are kept in; setting it reads that file's values.</summary>
		public static string FilePath { get => file; set { file = value; store = null; } }

		static Store Data => store ??= File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Data));

		public static int GetInt(string key) => Data.Ints.TryGetValue(key, out var v) ? v : 0;
		public static float GetFloat(string key) => Data.Floats.TryGetValue(key, out var v) ? v : 0f;
		public static string GetString(string key) => Data.Strings.TryGetValue(key, out var v) ? v : "";
		public static bool HasKey(string key) => Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
		/// <summary>
		/// Each setter writes the whole store to the file at once, where Unity keeps changes in
		/// memory until PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Data.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Data.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Data.Strings[key] = value; Save(); }
	}
}
