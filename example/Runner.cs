// The start's commands: frames of 1/60 s, keys, button clicks and animation events, contacts
// and places that the physics would report, and a listing of the UI.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Runner
{
	public const float FrameTime = 1f / 60;

	public static void Do(string line)
	{
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0])
		{
			case "wait":
				// wait SECONDS: run frames for that long.
				for (int i = (int)Math.Round(Number(word[1]) / FrameTime); i > 0 && !Engine.quitRequested; i--)
					Engine.Frame(FrameTime);
				break;
			case "down":
			case "up":
				// down KEY / up KEY: Space, Return, Escape or Mouse0, from the next frame on.
				Engine.SetKey(Enum.Parse<KeyCode>(word[1]), word[0] == "down");
				break;
			case "call":
				Call(word[1], word[2]);
				break;
			case "touch":
				Touch(word[1], word[2]);
				break;
			case "leave":
				Leave(word[1], word[2]);
				break;
			case "place":
				Place(word[1], word[2], word[3]);
				break;
			case "show":
				foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
				foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>()) Console.WriteLine(image.name + " [" + image.sprite?.name + "]");
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	// A command's number, with a point for decimals whatever the machine's culture.
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) Console.WriteLine("No active object " + name);
		return go;
	}

	// call OBJECT METHOD: a public method of a behaviour on the object (a button's click or an animation event).
	static void Call(string objectName, string methodName)
	{
		var go = Find(objectName);
		var target = go?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null);
		try
		{
			if (target != null) target.GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(target, null);
			else if (go != null) Console.WriteLine("No method " + methodName + " on " + objectName);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine(e.InnerException);
		}
	}

	// touch A B: a contact, as triggers when either collider is one, else as a collision.
	static void Touch(string first, string second)
	{
		GameObject a = Find(first), b = Find(second);
		if (a == null || b == null) return;
		Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
		if (ca.isTrigger || cb.isTrigger)
		{
			a.SendMessage("OnTriggerEnter2D", cb);
			b.SendMessage("OnTriggerEnter2D", ca);
		}
		else
		{
			a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
			b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
		}
	}

	// leave A B: the end of a contact, as triggers.
	static void Leave(string first, string second)
	{
		GameObject a = Find(first), b = Find(second);
		if (a == null || b == null) return;
		a.SendMessage("OnTriggerExit2D", b.GetComponent<Collider2D>());
		b.SendMessage("OnTriggerExit2D", a.GetComponent<Collider2D>());
	}

	// place A X Y: A where the physics would have carried it, its z kept.
	static void Place(string name, string x, string y)
	{
		var go = Find(name);
		if (go != null) go.transform.position = new Vector3(Number(x), Number(y), go.transform.position.z);
	}
}
