using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the example does, from a fresh start with a saved game of its own;
/// no script may throw on the way.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string save = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	readonly int errors;
	/// <summary>The scripts' statics as a new run of the program has them.</summary>
	static readonly (FieldInfo, object)[] statics = typeof(Menupage).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters).Select(f => (f, f.GetValue(null))).ToArray();

	protected Play()
	{
		PlayerPrefs.FilePath = save;
		UnityEngine.Random.InitState(11);
		Restart();
		errors = Engine.Exceptions.Count;
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Exceptions.Skip(errors));
		File.Delete(save);
	}

	/// <summary>The program started again: the scripts' statics as new, the saved game kept.</summary>
	protected static void Restart()
	{
		foreach (var (field, value) in statics) field.SetValue(null, value);
		if (AdManager.instance) UnityEngine.Object.Destroy(AdManager.instance.gameObject);
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		Input.SetAxis("Horizontal", 0);
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		Engine.LoadPending();
	}

	protected static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (var command in commands) Host.Run(command, output);
		return output.ToString();
	}

	protected static T Find<T>() where T : Component => Engine.FindAll<T>().OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).First();
	protected static bool Open(string name) => GameObject.Find(name) != null;
	protected static string Shown(string name) => Engine.FindAll<Text>().First(t => t.name == name && t.gameObject.activeInHierarchy).text;
	protected static Gamecontrol Rider => Gamecontrol.Obj;

	/// <summary>From the menu through the single-player page and the garage into a race.</summary>
	protected static void Race(string mode = "Daynightmodeselection.Onewayclicked false", bool firstRace = false)
	{
		if (!firstRace) PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Menupage.ShowModesNow", "wait 1", "click Modeselectionpage.SinglePlayerbtnClicked", "wait 1",
			"click " + mode, "wait 1", "click Upgradepage.Playgame", "wait 0.02");
	}

	/// <summary>A race with no traffic, for what the rider does alone.</summary>
	protected static void EmptyRoad()
	{
		UnityEngine.Object.Destroy(AIvehilcecontrol.Obj.gameObject);
		foreach (var t in Engine.FindAll<MovingAICar>().ToList()) UnityEngine.Object.Destroy(t.transform.parent.gameObject);
	}

	/// <summary>Moves the object onto the rider's path, just ahead.</summary>
	protected static void Meet(GameObject g, float ahead = 1.5f)
	{
		Vector3 p = Rider.transform.position;
		g.transform.position = new Vector3(p.x, g.transform.position.y, p.z + ahead);
	}
}
