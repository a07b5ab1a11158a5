using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new scene with no stored preferences; what the scripts log is kept in log.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		SessionManager.LoadSettings();
		SessionManager.player_side = 1;
		SessionManager.game_mode = SessionManager.GameMode.Computer;
		Console.SetOut(log);
	}

	protected static GameObject NewObject(bool active = true)
	{
		GameObject go = new GameObject();
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(bool active = true) where T : Component, new()
	{
		return NewObject(active).AddComponent<T>();
	}

	protected static TextAsset Data(string name)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name)));
	}
}
