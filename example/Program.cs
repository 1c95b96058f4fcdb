using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds the menu scene, then runs the commands typed on standard input, one a
/// line, until the input ends or the game quits. Arguments: the address of the connection check
/// (the JSON file in stubs/ by default), then the screen size as WIDTHxHEIGHT (16x9 by default).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		float aspect = 16f / 9;
		if (args.Length > 1)
		{
			string[] size = args[1].Split('x');
			aspect = Number(size[0]) / Number(size[1]);
		}
		Scene.Build(args.Length > 0 ? args[0] : Scene.connectionUrl, aspect);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs one command, then one frame.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 3);
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "":
				break;
			case "type":
				MenuManager.instance._promoInputValue.text = rest;
				break;
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(rest));
				break;
			case "wait":
				Engine.Run(Number(rest));
				break;
			case "show":
				foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null))
				{
					Show(root.transform, "");
				}
				break;
			default:
				Tap(words);
				break;
		}
		Engine.Frame();
	}

	/// <summary>
	/// Calls a public method of the scene's component, as a tap on a button does.
	/// </summary>
	static void Tap(string[] words)
	{
		Component component = Engine.Find(words[0]);
		MethodInfo method = component == null || words.Length < 2 ? null : component.GetType().GetMethod(words[1]);
		if (method == null)
		{
			throw new ArgumentException("no such command: " + string.Join(" ", words));
		}
		object[] arguments = method.GetParameters().Select(parameter => Argument(parameter.ParameterType, words[2])).ToArray();
		method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
	}

	static object Argument(Type type, string text)
	{
		if (type == typeof(Vector2))
		{
			string[] xy = text.Split(',');
			return new Vector2(Number(xy[0]), Number(xy[1]));
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints an active object and its active children, indented, with what they show.
	/// </summary>
	static void Show(Transform transform, string indent)
	{
		GameObject gameObject = transform.gameObject;
		if (!gameObject.activeSelf)
		{
			return;
		}
		string line = indent + gameObject.name;
		Text text = gameObject.GetComponent<Text>();
		InputField field = gameObject.GetComponent<InputField>();
		Image image = gameObject.GetComponent<Image>();
		Button button = gameObject.GetComponent<Button>();
		Vector2 anchoredPosition = ((RectTransform)transform).anchoredPosition;
		if (text != null) line += " \"" + text.text + "\"";
		if (field != null) line += " [" + field.text + "]";
		if (image != null && image.sprite != null) line += " sprite: " + image.sprite.name;
		if (image != null && image.fillAmount < 1) line += " fill: " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
		if (!anchoredPosition.Equals(new Vector2())) line += " at " + anchoredPosition;
		if (!transform.position.Equals(new Vector3())) line += " position " + transform.position;
		if (!transform.localScale.Equals(new Vector3(1, 1, 1))) line += " scale " + transform.localScale;
		if (button != null && !button.interactable) line += " (disabled)";
		Console.WriteLine(line);
		for (int i = 0; i < transform.childCount; i++)
		{
			Show(transform.GetChild(i), indent + "  ");
		}
	}
}
