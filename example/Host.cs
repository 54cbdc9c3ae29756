// The start: plays Unity's part. Builds the scenes, loads "Menu", then runs the commands read from
// standard input, one a line, until the input ends. Settings: PLAYERPREFS_FILE (the saved game,
// read by the stand-in) and GAME_SEED (seeds Random).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Run(line, Console.Out);
	}

	public static void Start()
	{
		Scenes.Register();
		string seed = Environment.GetEnvironmentVariable("GAME_SEED");
		if (seed != null) UnityEngine.Random.InitState(int.Parse(seed));
		SceneManager.LoadScene("Menu");
		Engine.LoadPending();
	}

	public static void Run(string line, TextWriter output)
	{
		var words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		int errors = Engine.Exceptions.Count;
		switch (words[0])
		{
			case "click": Click(argument, output); break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 50); i > 0; i--) Engine.Frame();
				break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(argument)); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, 0); break;
			case "type":
				var field = Engine.FindAll<InputField>().FirstOrDefault(f => f.gameObject.activeInHierarchy);
				if (field != null) field.text = argument;
				else output.WriteLine("no active input field");
				break;
			case "show": Show(output); break;
			case "": break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		foreach (var e in Engine.Exceptions.Skip(errors)) output.WriteLine("error: " + e.Message);
	}

	/// <summary>As a UI button's OnClick: a public instance method of the scene's game script
	/// (src/) of that type (or of its object, such as SetActive), with the pressed button as the
	/// selected object.</summary>
	static void Click(string argument, TextWriter output)
	{
		var words = argument.Split(' ', 2);
		var name = words[0].Split('.');
		var game = typeof(Menupage).Assembly;
		var script = Engine.FindAll<Component>().Where(c => c.GetType().Name == name[0] && c.GetType().Assembly == game)
			.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
		object target = script;
		const BindingFlags button = BindingFlags.Public | BindingFlags.Instance;
		var method = name.Length < 2 || script == null ? null
			: script.GetType().GetMethods(button).FirstOrDefault(m => m.Name == name[1] && m.DeclaringType.Assembly == game)
				?? (target = script.gameObject).GetType().GetMethod(name[1], button);
		if (method == null)
		{
			output.WriteLine("no such button: " + words[0]);
			return;
		}
		var parameters = method.GetParameters();
		object[] values = parameters.Length == 0 ? null
			: new[] { Convert.ChangeType(words.Length > 1 ? words[1] : "", parameters[0].ParameterType, CultureInfo.InvariantCulture) };
		EventSystem.current.currentSelectedGameObject = GameObject.Find(name[1] + (words.Length > 1 ? " " + words[1] : "")) ?? script.gameObject;
		try { method.Invoke(target, values); }
		catch (TargetInvocationException e) { Engine.Exceptions.Add(e.InnerException); }
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Engine.SceneName);
		output.WriteLine("open: " + string.Join(", ", Engine.Roots.Where(g => g.activeSelf).Select(g => g.name)));
		output.WriteLine("requests: " + (AdManager.instance ? string.Join(", ", AdManager.instance.Requests) : ""));
		foreach (var text in Engine.FindAll<Text>().Where(t => t.gameObject.activeInHierarchy))
			output.WriteLine(text.name + ": " + text.text + Colours(text));
	}

	/// <summary>Unity draws a text on a quad whose corners its mesh effects (Gradient) may colour.</summary>
	static string Colours(Text text)
	{
		var effect = text.GetComponent<BaseMeshEffect>();
		if (effect == null) return "";
		var mesh = new VertexHelper();
		foreach (var (x, y) in new[] { (0, 0), (0, 1), (1, 1), (1, 0) })
			mesh.AddVert(new UIVertex { position = new Vector3(200 * x, 40 * y, 0), color = Color.white });
		effect.ModifyMesh(mesh);
		var corners = new List<string>();
		var vertex = new UIVertex();
		for (int i = 0; i < mesh.currentVertCount; i++)
		{
			mesh.PopulateUIVertex(ref vertex, i);
			corners.Add(vertex.color.ToString());
		}
		return " [" + string.Join(" ", corners) + "]";
	}
}
