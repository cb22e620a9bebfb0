/*
 * Drives the quiz scene end to end through QuizScene: Fresh.Quiz builds the scene on a fresh
 * Assets copy and starts it, Tap feeds in a button or tile by name, and Wait moves game time
 * forward. Letters reads the board as the joined labels of the active tiles, in pool order, which
 * is how most tests check which letters remain. Progress and coins are checked both through
 * LevelSvc and through the values DBSvc stores under current and coin.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class QuizTests
{
	/// <summary>
	/// Only active tiles are read, so a tile that was tapped or removed drops out of the string
	/// while keeping its index in Bullets.
	/// </summary>
	static string Letters(QuizScene s)
	{
		return string.Concat(Enumerable.Range(0, s.Bullets.Count).Where(i => s.Bullets.getObjects(i).activeSelf)
			.Select(i => s.Bullets.getObjects(i).GetComponent<StateSprite>().label.text));
	}

	static void Tap(QuizScene s, params string[] inputs)
	{
		foreach (var input in inputs) s.Tap(input);
	}

	[Fact]
	public void FirstStartStoresLevelOneAndCoinsAndALaterStartResumes()
	{
		string dir = Fresh.Assets();
		QuizScene.Build().StartUp();
		// A first start is expected to store match 1, level 1 and 5000 coins, and to open on the
		// answer cat.
		Assert.Equal("{\"currentMatch\":1,\"currentLevel\":1}", DBSvc.instance.GetKV("current").ToString());
		Assert.Equal(5000, DBSvc.instance.GetKV("coin").n);
		Assert.Equal("cat", LevelSvc.instance.CurrentLevelObj["answer"].str);

		LevelSvc.instance.SetCurrent(new JSONObject("{\"currentMatch\":2,\"currentLevel\":1}"));
		LevelSvc.instance.AdjustCoin(-100);
		// Clearing the engine and pointing dataPath back at the same copy makes the next start
		// read what was just stored.
		Host.Clear();
		Application.dataPath = dir;
		QuizScene.Build().StartUp();
		// Play resumes at match 2, level 1 (answer cow) with 4900 coins, which is the 5000 less
		// the 100 taken.
		Assert.Equal("cow", LevelSvc.instance.CurrentLevelObj["answer"].str);
		Assert.Equal(1, LevelSvc.instance.CurrentMatchObj["levels"].n);
		Assert.Equal(4900, LevelSvc.instance.Coin);
	}

	[Fact]
	public void BoardShowsTheLevelsLettersInTheGridAndATapHidesTheTile()
	{
		var s = Fresh.Quiz();
		// The grid has 24 tiles but only 8 are active with letters. Tile 0 sits at the top left,
		// (-280, 90), and tile 23 at the bottom right, (280, -90).
		Assert.Equal(24, s.Bullets.Count);
		Assert.Equal("OCDAGTEW", Letters(s));
		Assert.Equal(new Vector3(-280, 90, 0), s.Bullets.getObjects(0).transform.localPosition);
		Assert.Equal(new Vector3(280, -90, 0), s.Bullets.getObjects(23).transform.localPosition);
		Assert.True(s.Bullets.getObjects(0).transform.GetChild(0).gameObject.activeSelf);

		// Tapping tile 1 takes C, the second letter of OCDAGTEW, off the board.
		s.Tap("1");
		Assert.Equal("ODAGTEW", Letters(s));
	}

	[Fact]
	public void AnswerSlotsRefuseATakenSlotAPlaceOutsideAndAFullAnswer()
	{
		Fresh.Quiz();
		var game = GuessGameSvc.instance;
		// The second argument acts as the slot: 3 lies outside cat's three slots, and slot 1 is
		// free once and then taken. With no slot given, a tile goes to a free slot until all three
		// are filled, so tile 6 is refused.
		Assert.False(game.Bullet2Target(0, 3));
		Assert.True(game.Bullet2Target(0, 1));
		Assert.False(game.Bullet2Target(2, 1));
		Assert.True(game.Bullet2Target(2));
		Assert.True(game.Bullet2Target(4));
		Assert.False(game.Bullet2Target(6));
	}

	[Fact]
	public void RightAnswersMoveToTheNextLevelThenTheNextMatchAndStayAtTheLast()
	{
		var s = Fresh.Quiz();
		s.Tap("play");
		// Tiles 1, 3 and 5 of OCDAGTEW are C, A and T, the right answer. The board moves to level
		// 2 and the clue player stops.
		Tap(s, "1", "3", "5");
		Assert.Equal("GBOKDRAFWU", Letters(s));
		Assert.Equal("{\"currentMatch\":1,\"currentLevel\":2}", DBSvc.instance.GetKV("current").ToString());
		Assert.True(s.CDPlayer.IsStop);
		Assert.False(s.Audio.isPlaying);

		// Tiles 4, 2 and 0 of GBOKDRAFWU spell DOG, which ends match 1, so play moves on to match
		// 2, whose levels value is 1.
		Tap(s, "4", "2", "0");
		Assert.Equal("cow", LevelSvc.instance.CurrentLevelObj["answer"].str);
		Assert.Equal(1, LevelSvc.instance.CurrentMatchObj["levels"].n);
		Assert.Equal("{\"currentMatch\":2,\"currentLevel\":1}", DBSvc.instance.GetKV("current").ToString());

		// Tiles 4, 2 and 0 of WMOLCUEHI spell COW, yet the board and the stored progress stay at
		// match 2, level 1.
		Tap(s, "4", "2", "0");
		Assert.Equal("WMOLCUEHI", Letters(s));
		Assert.Equal("{\"currentMatch\":2,\"currentLevel\":1}", DBSvc.instance.GetKV("current").ToString());
	}

	[Fact]
	public void AFullWrongAnswerGivesItsLettersBack()
	{
		var s = Fresh.Quiz();
		// Tiles 3 and 1 put A and C into the first two slots. Tapping T then fills the wrong
		// answer ACT, so all three letters return to the board.
		Tap(s, "3", "1");
		Assert.Equal("ODGTEW", Letters(s));
		s.Tap("5");
		Assert.Equal("OCDAGTEW", Letters(s));
		Tap(s, "1", "3", "5");
		Assert.Equal("dog", LevelSvc.instance.CurrentLevelObj["answer"].str);
	}

	[Fact]
	public void HintsShowAndRemoveLettersForTheirCoinsAndTheBalanceIsStored()
	{
		var s = Fresh.Quiz();
		// A show costs 10 coins and takes the tile C off the board. A remove costs 5 coins and
		// takes O, a letter that is not in the answer.
		s.Tap("show");
		Assert.Equal("ODAGTEW", Letters(s));
		Assert.Equal(4990, LevelSvc.instance.Coin);
		s.Tap("remove");
		Assert.Equal("DAGTEW", Letters(s));
		Assert.Equal(4985, DBSvc.instance.GetKV("coin").n);
		// Two more shows, at 10 coins each, complete cat, so the level advances and the stored
		// balance is 4985 - 20 = 4965.
		Tap(s, "show", "show");
		Assert.Equal("dog", LevelSvc.instance.CurrentLevelObj["answer"].str);
		Assert.Equal(4965, DBSvc.instance.GetKV("coin").n);
	}

	[Fact]
	public void CoinBalanceStaysWithinZeroAndSixtyThousand()
	{
		Fresh.Quiz();
		// Starting from 5000, taking 6000 stops at 0 instead of going negative, and then adding
		// 70000 stops at 60000.
		LevelSvc.instance.AdjustCoin(-6000);
		Assert.Equal(0, LevelSvc.instance.Coin);
		LevelSvc.instance.AdjustCoin(70000);
		Assert.Equal(60000, LevelSvc.instance.GetCoin());
	}

	[Fact]
	public void PlayButtonPlaysTheClueWithTheDiscAnimationsAndStopsAfter15Seconds()
	{
		var s = Fresh.Quiz();
		// While the clue plays, PlayBtn is hidden, so Find gives null. At 14.5 seconds the clue is
		// still playing; one second later, past 15, the player stops and the button is back.
		s.Tap("play");
		Assert.True(s.Audio.isPlaying);
		Assert.Null(GameObject.Find("PlayBtn"));
		Assert.True(GameObject.Find("DiscPin").animation.IsPlaying("DiscPin01"));
		s.Wait(14.5f);
		Assert.True(GameObject.Find("DiscLight").animation.IsPlaying("DiscRotate01"));
		Assert.False(s.CDPlayer.IsStop);
		s.Wait(1);
		Assert.True(s.CDPlayer.IsStop);
		Assert.NotNull(GameObject.Find("PlayBtn"));
		Assert.False(GameObject.Find("DiscLight").animation.IsPlaying("DiscRotate01"));
	}

	[Fact]
	public void AMissingSoundFileLogsClipIsNull()
	{
		File.Delete(Fresh.Assets() + "/StreamingAssets/cat/cat.wav");
		var s = QuizScene.Build();
		s.StartUp();
		Assert.Contains("clip is null", Fresh.Log(() => s.Tap("play")));
		Assert.False(s.Audio.isPlaying);
	}

	[Fact]
	public void InterstitialIsRequestedAtStartAndShownOnceLoaded()
	{
		Fresh.Quiz();
		// The interstitial is read through reflection from the private static field interstitial
		// of AdmobSvc.
		var ad = (InterstitialAd)typeof(AdmobSvc).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.True(ad.IsLoaded());
		int opened = 0;
		ad.AdOpened += (sender, args) => opened++;
		// Two show calls are expected to open the ad only once.
		AdmobSvc.showAdmobInterstitial();
		AdmobSvc.showAdmobInterstitial();
		Assert.Equal(1, opened);
	}

	[Fact]
	public void PoolMakesObjectsFromPrefabsTakesThemBackAndReusesThem()
	{
		Fresh.Quiz();
		var pool = ObjPoolManager.mSingleInstance;
		// Layer 5 of the parent is expected on the new object's child, while the prefab in
		// Resources keeps layer 0.
		var root = new GameObject("Root") { layer = 5 };
		var tile = pool.CreateGameObjectFromPrefab(root.transform, "Tile", "Prefabs/OneBullet");
		Assert.Equal("Tile", tile.name);
		Assert.Same(root.transform, tile.transform.parent);
		Assert.Equal(5, tile.transform.GetChild(0).gameObject.layer);
		Assert.Equal(0, ((GameObject)Resources.Load("Prefabs/OneBullet")).transform.GetChild(0).gameObject.layer);

		// RemoveObject deactivates the tile and unparents it; ReUseGameObject for the same prefab
		// path then hands back that same tile, active again.
		pool.RemoveObject(tile);
		Assert.False(tile.activeSelf);
		Assert.Null(tile.transform.parent);
		Assert.Same(tile, pool.ReUseGameObject(null, root.transform, "", "Prefabs/OneBullet"));
		Assert.True(tile.activeSelf);
		Assert.Null(pool.CreateGameObjectFromPrefab(root.transform, "", "Prefabs/None"));

		// An object the pool did not make is expected to be destroyed after one frame step rather
		// than kept.
		var loose = new GameObject("Loose");
		pool.RemoveObject(loose);
		Host.Step(QuizScene.Frame);
		Assert.True(loose == null);
	}

	[Fact]
	public void MusicPlaysATrackGivesItBackWhenItEndsAndTheNextFollowsAfter5Seconds()
	{
		var s = Fresh.Quiz();
		var track = s.Music.transform.GetChild(0).gameObject;
		// The first track is playing at 0.2 seconds and by 1.4 seconds has ended, been deactivated
		// and left Music. About 5 seconds later the same object is Music's child again and
		// playing.
		s.Wait(0.2f);
		Assert.True(track.GetComponent<AudioSource>().isPlaying);
		s.Wait(1.2f);
		Assert.False(track.activeSelf);
		Assert.Equal(0, s.Music.transform.childCount);
		s.Wait(5.2f);
		Assert.Same(track.transform, s.Music.transform.GetChild(0));
		Assert.True(track.GetComponent<AudioSource>().isPlaying);
	}
}
