// The tests' shared helper: each test starts from erased PlayerPrefs and drives the start's
// scenes through its runner's commands. The engine's state is static, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected StringWriter output = new StringWriter();

	static GameTest()
	{
		Scenes.Register();
		// The frames run on the test's thread; the web requests' work needs threads of its own.
		ThreadPool.SetMinThreads(16, 16);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Proxy.port);
	}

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

/// <summary>A web proxy on this machine, which the tests' proxy setting points at. It answers every
/// request with its status: 502 Bad Gateway, as when no server answers it, until a test sets another.</summary>
public static class Proxy
{
	public static string status = "502 Bad Gateway";
	/// <summary>The game time of each request.</summary>
	public static List<float> requests = new List<float>();
	public static int port;

	static Proxy()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(() =>
		{
			while (true)
				using (var client = listener.AcceptTcpClient())
				{
					lock (requests) requests.Add(Time.fixedTime);
					var stream = client.GetStream();
					stream.Read(new byte[4096], 0, 4096);
					var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					stream.Write(reply, 0, reply.Length);
				}
		}) { IsBackground = true }.Start();
	}
}
