/*
 * Drives the main game scene end to end. Each test rebuilds it with Scenes.BuildMain, steers it
 * with text commands through Program.Do, and reads state back by object name. The lookup helpers
 * search again on each access, so they always reach the objects of the scene built last. Landed is
 * the usual start, with the hero down and running. Layout, Point and Rider take single obstacles
 * out of mainController's floor layouts so a test can place one next to the hero.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests
{
	/// <summary>
	/// GameObject.Find runs on every call, so nothing from an earlier scene is held.
	/// </summary>
	static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	static Ninja Hero => Find<Ninja>("NinjaMain");
	static mainController Main => Find<mainController>("GameController");
	/// <summary>
	/// The scroll count stays a string and is compared with strings such as "0". Score is parsed so
	/// tests can subtract two readings.
	/// </summary>
	static string Scrolls => Find<makiController>("GameController").getScore();
	static int Score => int.Parse(Find<ScoreController>("GameController").getScore());
	/// <summary>
	/// Exact name match, so spawned copies are counted under their "(Clone)" names only.
	/// </summary>
	static int Count(string name) => Engine.Objects.Count(g => g.name == name);
	/// <summary>
	/// Reads mainController's public field named objFloor plus the number by reflection; Layout(5)
	/// reads objFloor5.
	/// </summary>
	static GameObject Layout(int i) => (GameObject)typeof(mainController).GetField("objFloor" + i).GetValue(Main);
	/// <summary>
	/// The prefab that the named spawn point of that layout would create.
	/// </summary>
	static GameObject Point(int layout, string point) => Layout(layout).transform.Find(point).GetComponent<MakeEnemy>().generatePrefab;
	static GameObject Rider(int layout, string child) => Layout(layout).transform.Find(child).gameObject;
	/// <summary>
	/// The Vector2 position becomes a Vector3 with z 0.
	/// </summary>
	static GameObject Spawn(GameObject original, float x, float y) => UnityEngine.Object.Instantiate(original, new Vector2(x, y), Quaternion.identity);
	static GameObject Star => Find<EnemyController>("GameController").enemyPrefab1;

	/// <summary>The main scene, with the hero landed and running.</summary>
	static void Landed(int scrolls = 0)
	{
		// testScene is static state that TestSceneTests sets to true, so every main-scene build
		// clears it first.
		Program.testScene = false;
		// SoundSetOneMutes shows that 0 is the setting with sound.
		PlayerPrefs.SetInt("SoundSet", 0);
		Scenes.BuildMain();
		// StartFallsLandsAndCountsTheScore shows that after 40 waits the hero has landed at y
		// -0.34, which the tests built on Landed rely on.
		Program.Do("wait 40");
		// Each setMakimono call adds one scroll; Landed(1) gives a count of "1".
		for (int i = 0; i < scrolls; i++)
			Find<makiController>("GameController").setMakimono();
	}

	[Fact]
	public void StartFallsLandsAndCountsTheScore()
	{
		Program.testScene = false;
		Scenes.BuildMain();
		// At the start the hero is in its start state and the ceiling collider is off; both flip
		// once he has landed.
		Assert.True(Hero.b_Start);
		Assert.False(Find<EdgeCollider2D>("ceiling").enabled);
		Program.Do("wait 40");
		Assert.False(Hero.b_Start);
		Assert.True(Find<EdgeCollider2D>("ceiling").enabled);
		Assert.Equal(-0.34f, Hero.transform.position.y, 2);
		int before = Score;
		Program.Do("wait 60");
		// About 20 points per 60 waits while running, with one point of slack either way.
		Assert.InRange(Score - before, 19, 21);
	}

	[Fact]
	public void FloorPiecesAreReplacedWithObstaclesByLevel()
	{
		Landed();
		Program.Do("wait 80");
		// At level 1 the layout adds one floor piece and one spear and no samurai.
		Assert.Equal(1, Count("floor(Clone)"));
		Assert.Equal(1, Count("takeyari(Clone)"));
		Assert.Equal(0, Count("new_samurai(Clone)"));
		Main.GameLevel = 2;
		Program.Do("wait 80");
		Assert.Equal(2, Count("takeyari(Clone)"));
		Assert.Equal(1, Count("new_samurai(Clone)"));
		// Only the total of the two is checked, so either of them satisfies it.
		Assert.Equal(1, Count("hanzo(Clone)") + Count("Fires(Clone)"));
	}

	[Fact]
	public void LevelFollowsTheScore()
	{
		Landed();
		ScoreController score = Find<ScoreController>("GameController");
		// 501 points keep level 1, 1001 in total give level 2 and 2001 give level 3. Each short
		// wait lets the controller see the new score before the level is read.
		score.AddScoreRef(501);
		Program.Do("wait 1");
		Assert.Equal(1, Main.GameLevel);
		score.AddScoreRef(500);
		Program.Do("wait 1");
		Assert.Equal(2, Main.GameLevel);
		score.AddScoreRef(1000);
		Program.Do("wait 1");
		Assert.Equal(3, Main.GameLevel);
	}

	[Fact]
	public void JumpAirJumpThenNothingUntilLanding()
	{
		Landed();
		Program.Do("jump");
		Program.Do("wait 8");
		float first = Hero.transform.position.y;
		Program.Do("jump");
		// The second jump, in the air, starts the roll animation.
		Assert.True(Hero.GetComponent<Animator>().GetBool("b_roll"));
		Program.Do("wait 8");
		float rising = Hero.GetComponent<Rigidbody2D>().velocity.y;
		Program.Do("jump");
		// A third jump before landing adds no lift, so the upward speed keeps falling.
		Assert.True(Hero.GetComponent<Rigidbody2D>().velocity.y < rising);
		Program.Do("wait 40");
		Assert.Equal(-0.34f, Hero.transform.position.y, 2);
		Program.Do("jump");
		// Once landed, a jump lifts him again; first > 0 confirms the first jump rose above the
		// ground.
		Assert.True(Hero.transform.position.y > -0.3f && first > 0);
	}

	[Fact]
	public void GlideSlowsTheAirJumpUntilReleased()
	{
		// The one scroll is spent on tobu, since ArtsTakeScrolls shows tobu costs one.
		Landed(1);
		Program.Do("tobu");
		Program.Do("jump");
		Program.Do("wait 8");
		Program.Do("jump");
		Program.Do("glide");
		Program.Do("wait 20");
		Assert.Equal(0.5f, Hero.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(Hero.transform.position.y > 0.2f);
		Program.Do("release");
		// Gliding lowers gravityScale to 0.5, and releasing restores it to 3.
		Assert.Equal(3, Hero.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void SlideLetsStarsPassButTakesNoScroll()
	{
		Landed();
		Program.Do("slide");
		Assert.True(Hero.isHidden);
		// The star and the scroll are placed on the sliding hero. Neither kills him and the scroll
		// is not taken.
		Spawn(Star, -2, -0.34f);
		Spawn(Find<makiController>("GameController").maki_prefab, -2, -0.34f);
		Program.Do("wait 2");
		Assert.False(Hero.isDead);
		Assert.Equal("0", Scrolls);
		Program.Do("slide");
		Assert.False(Hero.isHidden);
	}

	[Fact]
	public void SlideAndDecoyExcludeEachOther()
	{
		Landed();
		Program.Do("decoy");
		Program.Do("slide");
		// With the decoy on, slide is refused.
		Assert.True(Hero.isKakure);
		Assert.False(Hero.isHidden);
		Spawn(Star, -2, -0.34f);
		Program.Do("wait 2");
		Assert.False(Hero.isDead);
		Program.Do("decoy");
		Program.Do("slide");
		Assert.False(Hero.isKakure);
		Program.Do("decoy");
		// The decoy toggles off, then slide starts, and a decoy during the slide is refused.
		Assert.False(Hero.isKakure);
	}

	[Fact]
	public void ScrollCollectedAddsOneScrollAnd50Points()
	{
		Landed();
		int before = Score;
		Spawn(Find<makiController>("GameController").maki_prefab, -1.5f, -0.34f);
		Program.Do("wait 10");
		Assert.Equal("1", Scrolls);
		// 50 points for the scroll, plus a little running score over the 10 waits.
		Assert.InRange(Score - before, 50, 54);
	}

	[Fact]
	public void EnemyStarsComeEveryOneAndAHalfSecondsAndKill()
	{
		Landed();
		Program.Do("wait 180");
		// Two stars in 180 waits, one every 90.
		Assert.Equal(2, Count("syuriken(Clone)"));
		Spawn(Star, -1.7f, -0.34f);
		Program.Do("wait 2");
		Assert.True(Hero.isDead);
	}

	[Theory]
	[InlineData("takeyari")]
	[InlineData("new_samurai")]
	[InlineData("hanzo")]
	[InlineData("Fires")]
	[InlineData("hanzoCeiling")]
	[InlineData("hanzoHidden")]
	[InlineData("Rock")]
	[InlineData("endobj")]
	[InlineData("behind")]
	public void ObstaclesKillOnContact(string what)
	{
		Landed();
		// Enemy kinds come from layout spawn points or layout children and are placed close ahead
		// of the hero. "behind" spawns nothing.
		GameObject enemy = what switch
		{
			"takeyari" => Spawn(Point(1, "enemy1"), -1, -0.84f),
			"new_samurai" => Spawn(Point(1, "enemy2"), 0, -0.34f),
			"hanzo" => Spawn(Point(1, "enemy3"), -1, -0.34f),
			"Fires" => Spawn(Point(2, "enemy3"), -1, -0.34f),
			"hanzoCeiling" => Spawn(Rider(5, what), -1.8f, -0.34f),
			"hanzoHidden" => Spawn(Rider(6, what), -1.8f, -0.34f),
			"Rock" => Spawn(Rider(3, "rock"), -1.6f, -0.34f),
			"endobj" => Spawn(Rider(4, "pit"), -2, -1.1f),
			_ => null,
		};
		if (enemy == null)
			Hero.transform.position = new Vector2(-3.6f, -0.34f);
		Program.Do("wait 40");
		Assert.True(Hero.isDead);
		Assert.Equal(what == "Rock" || what == "behind", Hero.isRockDeath);
		if (what == "new_samurai")
			Assert.True(enemy.GetComponent<Animator>().GetBool("e_ready") && enemy.GetComponent<Animator>().GetBool("e_attack"));
	}

	/// <summary>
	/// The tests treat alpha 0.2 as an unlit art label and 1 as a lit one.
	/// </summary>
	static float Alpha(string label) => Find<Image>(label).color.a;

	[Fact]
	public void ArtsTakeScrollsLightLabelsAndLockWhileTheBannerPlays()
	{
		Landed();
		Program.Do("tobu");
		Assert.False(Main.isTobu);
		for (int i = 0; i < 11; i++)
			Find<makiController>("GameController").setMakimono();
		Program.Do("wait 1");
		// Eleven scrolls still leave the fourth label unlit.
		Assert.Equal(0.2f, Alpha("moji4"));
		Program.Do("tobu");
		Assert.Equal("10", Scrolls);
		Assert.Equal(1f, Alpha("moji1"));
		Program.Do("hen");
		// tobu took one scroll (11 to 10) and hen took two (10 to 8); hen's banner locks the hero
		// for up to 80 waits.
		Assert.Equal("8", Scrolls);
		Assert.True(Hero.isMainStop);
		Program.Do("wait 80");
		Assert.False(Hero.isMainStop);
		Program.Do("bun");
		Program.Do("wait 80");
		Program.Do("suri");
		// bun and suri together use the last 8 scrolls.
		Assert.Equal("0", Scrolls);
		Program.Do("wait 110");
		Assert.True(Main.isHen && Main.isBun && Main.isSuri && !Hero.isMainStop);
		Assert.Equal(1f, Alpha("moji4"));
		// After the banners, all three arts are active, the lock is off and the banner is back at
		// its rest position.
		Assert.Equal(new Vector3(0, 12, 0).ToString(), GameObject.Find("ArtBanner").transform.localPosition.ToString());
	}

	[Fact]
	public void ArtsAreRefusedShortOfScrollsLockedOnOrDead()
	{
		Landed(1);
		Program.Do("hen");
		Program.Do("bun");
		Program.Do("suri");
		Assert.Equal("1", Scrolls);
		// One scroll is not enough for any of the three arts.
		Assert.False(Main.isHen || Main.isBun || Main.isSuri || Hero.isMainStop);
		for (int i = 0; i < 8; i++)
			Find<makiController>("GameController").setMakimono();
		Program.Do("hen");
		Program.Do("tobu");
		// tobu is refused while hen's banner is playing.
		Assert.False(Main.isTobu);
		Program.Do("wait 80");
		Program.Do("hen");
		// A second hen while hen is active is refused and the count stays at 7.
		Assert.Equal("7", Scrolls);
		Hero.ninjaDeath();
		Program.Do("bun");
		// Arts are refused after death and take no scrolls.
		Assert.False(Main.isBun);
		Assert.Equal("7", Scrolls);
	}

	[Fact]
	public void ThrownStarsDestroyEnemiesLeavingSmokeThreeAPurchase()
	{
		Landed(5);
		Program.Do("suri");
		Program.Do("wait 80");
		Spawn(Point(1, "enemy3"), 2, -0.14f);
		Program.Do("suri");
		Program.Do("wait 40");
		// The star thrown at the hanzo placed ahead destroys it and leaves one smoke.
		Assert.Equal(0, Count("hanzo(Clone)"));
		Assert.Equal(1, Count("smoke(Clone)"));
		Program.Do("suri");
		Program.Do("suri");
		Assert.Equal(3, Count("star(Clone)"));
		// Three throws use up one purchase of suri.
		Assert.False(Main.isSuri);
	}

	[Fact]
	public void ClonesFollowAndEachTakesOneHit()
	{
		Landed(3);
		Program.Do("bun");
		Program.Do("wait 80");
		Transform sp1 = GameObject.Find("NinjaMainSP1").transform;
		// The clone keeps the hero's height.
		Assert.Equal(Hero.transform.position.y, sp1.position.y, 3);
		Spawn(Star, -1.7f, -0.34f);
		Program.Do("wait 2");
		Assert.Equal(1, Main.intBunshin);
		// A hit removes one clone and lifts it 15 above the hero.
		Assert.Equal(Hero.transform.position.y + 15, sp1.position.y, 3);
		Spawn(Star, -1.7f, -0.34f);
		Program.Do("wait 2");
		Assert.False(Hero.isDead);
		// The second hit takes the last clone and ends bun; the third kills the hero.
		Assert.False(Main.isBun);
		Spawn(Star, -1.7f, -0.34f);
		Program.Do("wait 2");
		Assert.True(Hero.isDead);
	}

	[Fact]
	public void SamuraiKeepsPushingAfterACloneTookItsHit()
	{
		Landed(3);
		Program.Do("bun");
		Program.Do("wait 80");
		Spawn(Point(1, "enemy2"), 0, -0.34f);
		Program.Do("wait 40");
		Assert.Equal(1, Main.intBunshin);
		Program.Do("wait 60");
		// The count stays at 1, so the samurai uses up only one clone; the hero still dies, as a
		// rock death.
		Assert.Equal(1, Main.intBunshin);
		Assert.True(Hero.isDead && Hero.isRockDeath);
	}

	[Fact]
	public void DeathSavesTheScoresAndLoadsOverScene()
	{
		// A stored high score of 0 is beaten by any score.
		PlayerPrefs.SetInt("SaveHiScore", 0);
		Landed();
		Find<ScoreController>("GameController").AddScoreRef(300);
		Hero.ninjaDeath();
		Program.Do("wait 1");
		int score = Score;
		Assert.Equal(score, PlayerPrefs.GetInt("SaveScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("SaveHiScore"));
		Program.Do("wait 99");
		// The over scene is still not loaded 100 waits after death, and is loaded 5 waits later.
		Assert.Null(SceneManager.loadedScene);
		Program.Do("wait 5");
		Assert.Equal("OverScene", SceneManager.loadedScene);
	}

	[Fact]
	public void HiScoreIsKeptWhenNotBeaten()
	{
		PlayerPrefs.SetInt("SaveHiScore", 100000);
		Landed();
		Hero.ninjaDeath();
		Program.Do("wait 1");
		Assert.Equal(Score, PlayerPrefs.GetInt("SaveScore"));
		Assert.Equal(100000, PlayerPrefs.GetInt("SaveHiScore"));
	}

	[Fact]
	public void HenRevivesWithTheLogInHisPlace()
	{
		Landed(3);
		Program.Do("hen");
		Program.Do("wait 80");
		Vector3 at = Hero.transform.position;
		Hero.ninjaDeath();
		Program.Do("wait 52");
		Assert.False(Hero.isDead);
		// Revival used the last scroll: hen left one of the three.
		Assert.Equal("0", Scrolls);
		Assert.Equal(at.x, GameObject.Find("kaku").transform.position.x, 2);
		Assert.True(Hero.transform.position.y > at.y + 8);
		// The hero restarts from above, as at the start, with the ceiling off, and lands again
		// within 80 waits.
		Assert.False(Find<EdgeCollider2D>("ceiling").enabled);
		Program.Do("wait 80");
		Assert.False(Hero.b_Start);
		Assert.Equal(-0.34f, Hero.transform.position.y, 2);
	}

	[Fact]
	public void NoReviveAfterARockDeath()
	{
		Landed(3);
		Program.Do("hen");
		Program.Do("wait 80");
		Spawn(Rider(3, "rock"), -1.6f, -0.34f);
		Program.Do("wait 110");
		// A rock death gives no revival: the scroll is kept and the game goes to the over scene.
		Assert.Equal("1", Scrolls);
		Assert.Equal("OverScene", SceneManager.loadedScene);
	}

	/// <summary>Counts the stars spawned over the frames, clearing them and the spears from his path.</summary>
	static int StarsSpawned(int frames)
	{
		int n = 0;
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			// ToList takes a snapshot so destroying objects cannot change the list being walked.
			// Each star is destroyed once counted, so none is counted twice, and spears are
			// removed so they cannot kill the hero.
			foreach (GameObject g in Engine.Objects.Where(g => g.name == "syuriken(Clone)" || g.name == "takeyari(Clone)").ToList())
			{
				n += g.name == "syuriken(Clone)" ? 1 : 0;
				UnityEngine.Object.Destroy(g);
			}
		}
		return n;
	}

	[Fact]
	public void OneSpawnLoopRunsAfterARevive()
	{
		Landed(3);
		Program.Do("hen");
		int before = StarsSpawned(260);
		Hero.ninjaDeath();
		StarsSpawned(150);
		Assert.False(Hero.isDead || Hero.b_Start);
		int after = StarsSpawned(260);
		// After revival, 260 frames may bring at least one star and no more than before. A second
		// spawn loop would push the count above that.
		Assert.InRange(after, 1, before);
	}

	[Fact]
	public void PauseStopsTheGameButNotAfterDeath()
	{
		Landed();
		Program.Do("pause");
		Program.Do("wait 40");
		// Pause sets timeScale to 0, shows the panel at the origin and freezes the score.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new Vector3(0, 0, 0).ToString(), GameObject.Find("PausePanel").transform.localPosition.ToString());
		int score = Score;
		Program.Do("wait 30");
		Assert.Equal(score, Score);
		// The scene is rebuilt to check that pause does nothing after death.
		Landed();
		Hero.ninjaDeath();
		Program.Do("pause");
		Program.Do("wait 40");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SoundSetOneMutes()
	{
		TextWriter console = Console.Out;
		try
		{
			foreach (int set in new[] { 0, 1 })
			{
				StringWriter output = new StringWriter();
				Console.SetOut(output);
				PlayerPrefs.SetInt("SoundSet", set);
				Scenes.BuildMain();
				Program.Do("wait 40");
				Program.Do("jump");
				// Sound appears as console lines starting with "♪", the object name and the clip;
				// SoundSet 1 leaves none.
				Assert.Equal(set == 0, output.ToString().Contains("♪ NinjaMain: jump"));
				Assert.Equal(set == 0, output.ToString().Contains("♪ GameController: music"));
			}
		}
		finally
		{
			// Restored even when an assertion fails, so later tests print to the real console and
			// keep sound on.
			Console.SetOut(console);
			PlayerPrefs.SetInt("SoundSet", 0);
		}
	}

	[Fact]
	public void DashMovesAheadAndHaltsTheRun()
	{
		Landed();
		Program.Do("dash");
		Assert.Equal(1, Hero.transform.position.x, 1);
		int score = Score;
		Program.Do("wait 30");
		Assert.Equal(score, Score);
		// A dash puts the hero at about x 1, and he stops running, so the score stops.
		Assert.False(Hero.isRun);
	}

	[Fact]
	public void MakeHanzoSpawnsItsPrefabAtItsSpot()
	{
		Landed();
		GameObject spot = new GameObject("spot");
		spot.transform.position = new Vector2(5, 2);
		MakeHanzo maker = spot.AddComponent<MakeHanzo>();
		maker.generatePrefab = Point(1, "enemy3");
		// A MakeHanzo built by hand spawns its prefab exactly at its own position.
		maker.MakeEnemyFromPrefab();
		Assert.Equal(new Vector3(5, 2, 0).ToString(), GameObject.Find("hanzo(Clone)").transform.position.ToString());
	}
}
