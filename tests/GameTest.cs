// The tests' shared helper: each test starts from erased PlayerPrefs and drives the start's
// scenes through its runner's commands. The engine's state is static, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected StringWriter output = new StringWriter();

	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	// A script's exception, which the engine logs and goes on, fails the test.
	public void Dispose() { Assert.DoesNotContain("Exception", output.ToString()); }

	/// <summary>Loads a fresh scene; its objects are built, and nothing has started yet.</summary>
	protected static void Load(string scene)
	{
		Engine.Reset();
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Runner.Do(command);
	}

	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static int Count(string name) { return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }
	protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static string Sprite(string name) { return Obj(name).GetComponent<Image>().sprite.name; }
	protected static Vector3 Pos(string name) { return Obj(name).transform.position; }
}
