// The start: does the engine's part. It registers the game's scenes, loads scene 0 and runs the
// commands typed on standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.SceneLoaded += name => Console.WriteLine("Scene: " + name);
		SceneManager.LoadScene(0);
		Engine.Frame(0);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			Runner.Do(line);
	}
}
