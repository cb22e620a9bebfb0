// The engine's part for the quiz: builds the quiz scene and its prefabs in code, steps frames,
// turns typed lines into taps and prints what the screen would show. The scene's classes are the
// project's own; this only creates and wires them.
using System;
using System.Linq;
using UnityEngine;

public class QuizScene
{
	public const float Frame = 0.05f;

	public GameObject Board;
	public BulletListClip Bullets;
	public CDPlayerClip CDPlayer;
	public AudioSource Audio;
	public MusicManager Music;

	/// <summary>The scene as the engine would load it, with the board still closed.</summary>
	public static QuizScene Build()
	{
		var bullet = new GameObject("OneBullet");
		var normal = new GameObject("Normal");
		normal.transform.parent = bullet.transform;
		var sprite = bullet.AddComponent<StateSprite>();
		sprite.StateObjs = new[] { normal };
		sprite.label = bullet.AddComponent<UILabel>();
		Resources.Add("Prefabs/OneBullet", bullet);
		var track = new GameObject("Track1");
		track.AddComponent<AudioSource>().clip = new WWW(Application.streamingAssetsPath + "/music/Track1.wav").GetAudioClip(false);
		Resources.Add("Prefabs/Music/Track1", track);

		var scene = new QuizScene();
		new GameObject("MainSceneManager").AddComponent<MainSceneManager>();
		new GameObject("DBSvc").AddComponent<DBSvc>();
		new GameObject("LevelSvc").AddComponent<LevelSvc>();
		var audio = new GameObject("AudioSvc");
		scene.Audio = audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioSvc>();
		new GameObject("AdmobSvc").AddComponent<AdmobSvc>();
		scene.Music = new GameObject("MusicManager").AddComponent<MusicManager>();
		scene.Music.Musics = new[] { "Track1" };

		var cd = new GameObject("CDPlayer");
		scene.CDPlayer = cd.AddComponent<CDPlayerClip>();
		Child(cd, "PlayBtn");
		Clip(Child(cd, "DiscPin"), "DiscPin01", 1);
		Clip(Child(cd, "DiscLight"), "DiscRotate01", 2);

		scene.Board = new GameObject("Board");
		scene.Board.SetActive(false);
		scene.Bullets = scene.Board.AddComponent<BulletListClip>();
		scene.Bullets._ObjectWidth = 80;
		scene.Bullets._ObjectHeight = 90;
		var game = new GameObject("GuessGameSvc").AddComponent<GuessGameSvc>();
		game.bulletList = scene.Bullets;
		game.cdPlayer = scene.CDPlayer;
		return scene;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Clip(GameObject go, string name, float length)
	{
		go.AddComponent<Animation>().AddClip(new AnimationClip { length = length }, name);
	}

	/// <summary>Steps frames until the level is loaded, then opens the board.</summary>
	public void StartUp()
	{
		while (!LevelSvc.instance || !LevelSvc.instance.IsReady) Host.Step(Frame);
		Board.SetActive(true);
		Host.Step(Frame);
	}

	public void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Frame) Host.Step(Frame);
	}

	/// <summary>A tile's number taps it; "show", "remove" and "play" press those buttons.</summary>
	public void Tap(string input)
	{
		int tile;
		if (input == "show") Bullets.ShowOneLetter();
		else if (input == "remove") Bullets.RemoveOneLetter();
		else if (input == "play") CDPlayer.OnPlayBtnClick();
		else if (int.TryParse(input, out tile) && tile >= 0 && tile < Bullets.Count && NGUITools.GetActive(Bullets.getObjects(tile)))
			Bullets.getObjects(tile).GetComponent<UIEventListener>().onClick(Bullets.getObjects(tile));
		else Console.WriteLine("no such tile or button: " + input);
	}

	public string Describe()
	{
		var current = LevelSvc.instance.CurrentObj;
		var tiles = Enumerable.Range(0, Bullets.Count).Where(i => NGUITools.GetActive(Bullets.getObjects(i)))
			.Select(i => i + ":" + Bullets.getObjects(i).GetComponent<StateSprite>().label.text);
		return string.Format("match {0} level {1} coins {2}{3}\ntiles {4}", current["currentMatch"].n, current["currentLevel"].n,
			LevelSvc.instance.Coin, Audio.isPlaying ? " (sound playing)" : "", string.Join(" ", tiles));
	}

	public static void Main()
	{
		var scene = Build();
		scene.StartUp();
		Console.WriteLine(scene.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.Tap(line.Trim());
			scene.Wait(1);
			Console.WriteLine(scene.Describe());
		}
	}
}
