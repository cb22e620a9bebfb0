using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
	/// <summary>A clean engine whose dataPath is a copy of Assets/ in a temporary folder.</summary>
	public static string Assets()
	{
		Host.Clear();
		string dir = Path.Combine(Path.GetTempPath(), "quiz-" + Guid.NewGuid().ToString("N"));
		Copy(Application.dataPath, dir);
		Application.dataPath = dir;
		return dir;
	}

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
	}

	/// <summary>The quiz scene on a fresh copy of Assets/, started and its board open.</summary>
	public static QuizScene Quiz()
	{
		Assets();
		var scene = QuizScene.Build();
		scene.StartUp();
		return scene;
	}

	public static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++) Host.Step(QuizScene.Frame);
	}

	/// <summary>What the action wrote to the console.</summary>
	public static string Log(Action action)
	{
		var writer = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(console); }
		return writer.ToString();
	}
}
