// The start: plays Unity's part for the game, turning typed taps and keys into calls.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Scenes must be registered before Load looks the name up; the first Frame then runs
		// Awake, Start and one Update of the menu's scripts before any line is read.
		Scenes.Register();
		Engine.Load("MainMenu");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	// Runs one typed command, then one frame.
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		// A click needs an object and a method name, and every further word must parse as a float,
		// so "click A B 2" passes with one number while "click A B two" reaches the usage line.
		if (words.Length >= 3 && words[0] == "click" && words.Skip(3).All(w => float.TryParse(w, out seconds)))
			Click(words[1], words[2], words.Skip(3).ToArray());
		else if (line.Trim() == "key escape")
			Engine.Press(KeyCode.Escape);
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds))
			Engine.Run(seconds);
		else if (line.Trim() == "show")
			Show();
		else if (words.Length > 0)
			Console.WriteLine("usage: click OBJECT METHOD [NUMBER...] | key escape | wait SECONDS | show");
		// Every line, even an empty or unknown one, ends in one frame, so a level requested during
		// the command loads before the next line is read.
		Engine.Frame();
	}

	// What a tap on an NGUI button does: the method of the first script on the object or its parents that has it.
	static void Click(string objectName, string methodName, string[] numbers)
	{
		GameObject target = Engine.Find(objectName);
		if (target == null) {
			Console.WriteLine("no active object " + objectName);
			return;
		}
		// A collider that is present but disabled blocks the tap; an object with no collider at
		// all still takes it.
		if (target.collider != null && !target.collider.enabled) {
			Console.WriteLine(objectName + " ignores the tap: its collider is off");
			return;
		}
		// Searches the object, then each parent upward, and on each object its scripts in the
		// order they were added; the first method with that name and as many parameters as
		// numbers, all of primitive type, wins.
		for (Transform t = target.transform; t != null; t = t.parent)
			foreach (MonoBehaviour script in t.gameObject.components.OfType<MonoBehaviour>()) {
				MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && !m.ContainsGenericParameters
					&& m.GetParameters().Length == numbers.Length && m.GetParameters().All(p => p.ParameterType.IsPrimitive));
				if (method == null) continue;
				// Each number is parsed as a float, then converted to its parameter's type, so "3"
				// reaches an int parameter as 3.
				object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(float.Parse(numbers[i]), p.ParameterType)).ToArray();
				object result = Engine.Call(script, method, args);
				if (result != null) Console.WriteLine(result);
				return;
			}
		Console.WriteLine("no script on " + objectName + " or its parents has " + methodName + " for " + numbers.Length + " numbers");
	}

	static void Show()
	{
		// Each root's subtree is printed, then every PlayerPrefs entry in key order.
		foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null))
			Show(root.transform, "");
		foreach (var pref in PlayerPrefs.saved)
			Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
	}

	static void Show(Transform t, string indent)
	{
		GameObject g = t.gameObject;
		// Returning here also skips the children, so an inactive object hides its whole subtree.
		if (!g.activeSelf) return;
		string text = indent + g.name + (g.tag == "Untagged" ? "" : " [" + g.tag + "]");
		foreach (Component c in g.components) {
			text += c is Collider ? " Collider" : "";
			UILabel label = c as UILabel;
			UISlider slider = c as UISlider;
			if (label != null) text += " \"" + label.text + "\" " + label.color;
			if (slider != null) text += " slider " + slider.value;
			foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType.IsPrimitive))
				text += " " + f.Name + "=" + f.GetValue(c);
		}
		Console.WriteLine(text);
		foreach (Transform child in t.children)
			Show(child, indent + "  ");
	}
}
