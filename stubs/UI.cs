// Stand-in for the Unity engine's UI, event system and scene manager (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): state holders, the mesh types that
// mesh effects work on, and scene loading through the loaders the host registers.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}
	public class Button : Behaviour { public bool interactable = true; }
	public class InputField : Behaviour { public string text = ""; }

	/// <summary>The vertices of a UI element's mesh.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public int currentVertCount => vertices.Count;
		public void AddVert(UIVertex v) => vertices.Add(v);
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
		public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
		public abstract void ModifyMesh(VertexHelper vh);
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		/// <summary>The button last pressed, as the host sets it.</summary>
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is built at the start of the next frame, as in Unity.</summary>
		public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
	}
}
