// The start: does Unity's part. Builds scene 0 (the intro, which loads the game scene), then reads the
// player's commands from standard input and runs frames only as `wait` says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static bool quit;

	public static int Main(string[] args)
	{
		bool pvp = args.Contains("--pvp"), debug = args.Contains("--debug");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") Engine.DataFolder = args[i + 1];
			if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}
		Engine.Quit += () => quit = true;
		Scenes.Register(pvp, debug);
		SceneManager.LoadScene(0);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			try { Run(line.Trim()); }
			catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
		}
		PlayerPrefs.Save();
		return 0;
	}

	static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = words.Length > 2 ? string.Join(" ", words.Skip(2)) : "";
		switch (words[0])
		{
			case "wait":
				for (int n = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); n > 0 && !quit; n--) Engine.Frame();
				break;
			case "click": Click(words[1]); break;
			case "call": Call(words[1], words.Skip(2).ToArray()); break;
			case "axis": ControlFreak2.CF2Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
			case "type":
				var field = On<InputField>(words[1]);
				field.text = rest;
				field.onEndEdit.Invoke(rest);
				break;
			case "slide": On<Slider>(words[1]).value = float.Parse(words[2], CultureInfo.InvariantCulture); break;
			case "screen": foreach (var go in Roots()) Screen(go); break;
			case "quit": quit = true; break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	// The scene's components of a type, on GameObject name (any name when null), the shown ones first.
	static IEnumerable<Component> Named(Type type, string name) => UnityEngine.Object.FindObjectsOfType(type, true).Cast<Component>()
		.Where(c => name == null || c.gameObject.name == name).OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1);

	static T On<T>(string name) where T : Component => Named(typeof(T), name).Cast<T>().First();

	// `click Name`: a tap reaches only a button that is shown, enabled and interactable; of several, the one shown.
	static void Click(string name)
	{
		var button = Named(typeof(Button), name).Cast<Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.enabled && b.interactable);
		if (button == null) Console.WriteLine(name + ": not clickable");
		else button.onClick.Invoke();
	}

	// `call [Name:]Class.Method args`: the method of the scene's component, as a button or another control calls it.
	static void Call(string target, string[] args)
	{
		string objectName = null;
		if (target.Contains(':')) { objectName = target.Split(':')[0]; target = target.Split(':')[1]; }
		int dot = target.LastIndexOf('.');
		string className = target.Substring(0, dot), methodName = target.Substring(dot + 1);
		var type = typeof(GameManager).Assembly.GetType(className) ?? throw new Exception("no class " + className);
		var component = Named(type, objectName).FirstOrDefault();
		var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.Where(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
			.OrderBy(m => m.GetParameters().Length).FirstOrDefault() ?? throw new Exception("no method " + target);
		if (!method.IsStatic && component == null) throw new Exception("no " + className + " in the scene");
		var ps = method.GetParameters();
		var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
		var result = method.Invoke(method.IsStatic ? null : component, values);
		if (method.ReturnType != typeof(void)) Console.WriteLine(Show(result));
	}

	static object Convert(string s, Type t) =>
		t.IsEnum ? Enum.Parse(t, s) : t == typeof(string) ? s : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);

	static string Show(object v) => v switch
	{
		null => "null",
		UnityEngine.Object o when !o => "null",
		Component c => c.gameObject.name + " (" + c.GetType().Name + ")",
		Array a => string.Join(", ", a.Cast<object>().Select(Show)),
		IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
		_ => v.ToString(),
	};

	static GameObject[] Roots() => UnityEngine.Object.FindObjectsOfType(typeof(Transform), true).Cast<Transform>()
		.Where(t => t.parent == null).Select(t => t.gameObject).ToArray();

	// `screen`: each active object that shows a Text or an Image, with its text or its sprite's name.
	static void Screen(GameObject go)
	{
		if (!go.activeInHierarchy) return;
		var text = go.GetComponent<Text>();
		var image = go.GetComponent<Image>();
		if (text != null && text.enabled) Console.WriteLine(go.name + ": " + text.text);
		else if (image != null && image.enabled) Console.WriteLine(go.name + ": [" + (image.sprite ? image.sprite.name : "") + "]");
		foreach (Transform child in go.transform) Screen(child.gameObject);
	}
}
