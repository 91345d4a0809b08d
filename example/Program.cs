using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine player's part. It builds the main scene (or, with the argument
/// "tests", the test scene), then reads typed words, one a line, each pressing what its on-screen
/// button or key reaches and running a frame, and prints a status line after each.
/// </summary>
public static class Program
{
	public static bool testScene;

	public static void Main(string[] args)
	{
		testScene = args.Contains("tests");
		if (testScene)
			Scenes.BuildTests();
		else
			Scenes.BuildMain();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Do(line.Trim());
			Console.WriteLine(Status());
			if (SceneManager.loadedScene != null)
			{
				Console.WriteLine("scene " + SceneManager.loadedScene + " loaded: SaveScore " + PlayerPrefs.GetInt("SaveScore") + ", SaveHiScore " + PlayerPrefs.GetInt("SaveHiScore"));
				return;
			}
		}
	}

	static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

	/// <summary>Runs one typed word; frames stop early once a scene is loaded.</summary>
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		if (w[0] == "wait")
		{
			int n = w.Length > 1 ? int.Parse(w[1]) : 1;
			for (int i = 0; i < n && SceneManager.loadedScene == null; i++)
				Engine.Step();
			return;
		}
		if (w[0] == "look")
		{
			foreach (GameObject g in Engine.Objects)
				Console.WriteLine("  " + g.name + " " + g.transform.position);
			return;
		}
		if (testScene)
		{
			switch (w[0])
			{
				case "up": Input.Press(KeyCode.UpArrow); break;
				case "click": Input.Press(0); break;
				case "press": Get<buttonTest>("buttonTest").ButtonMoveTest(); break;
				case "release": Get<buttonTest>("buttonTest").ButtonReloadTest(); break;
				default: Console.WriteLine("words: up click press release wait N look"); return;
			}
			Engine.Step();
			return;
		}
		Ninja hero = Get<Ninja>("NinjaMain");
		ArtButton art = Get<ArtButton>("ArtButtons");
		switch (w[0])
		{
			case "jump": hero.jumping(); break;
			case "glide": hero.jPushDown(); break;
			case "release": hero.jPushUp(); break;
			case "slide": hero.hidden_proc(); break;
			case "decoy": hero.kakure_proc(); break;
			case "dash": hero.Dash(); break;
			case "left": hero.PushDown("left"); hero.walk_left(); break;
			case "right": hero.PushDown("right"); hero.walk_right(); break;
			case "stop": hero.PushUp("left"); hero.PushUp("right"); break;
			case "tobu": art.tobu(); break;
			case "hen": art.hen(); break;
			case "bun": art.bun(); break;
			case "suri": art.suri(); break;
			case "pause": Get<mainController>("GameController").StopGame(); break;
			default: Console.WriteLine("words: jump glide release slide decoy dash left right stop tobu hen bun suri pause wait N look"); return;
		}
		Engine.Step();
	}

	static string Status()
	{
		if (testScene)
			return "frame " + Engine.Frame + " | jumper " + GameObject.Find("jumper").transform.position
				+ " | moveObj " + GameObject.Find("moveObj").transform.position
				+ " | scaleObj scale " + GameObject.Find("scaleObj").transform.localScale
				+ " | button " + Get<RectTransform>("button").sizeDelta;
		Ninja hero = Get<Ninja>("NinjaMain");
		mainController mc = Get<mainController>("GameController");
		return "frame " + Engine.Frame + " | score " + Get<ScoreController>("GameController").getScore()
			+ " | scrolls " + Get<makiController>("GameController").getScore() + " | level " + mc.GameLevel
			+ " | hero " + hero.transform.position + " [" + string.Join(" ", hero.GetComponent<Animator>().On) + "]"
			+ " | dead " + hero.isDead + " stop " + hero.isMainStop
			+ " | tobu " + mc.isTobu + " hen " + mc.isHen + " bun " + mc.isBun + " suri " + mc.isSuri + " bunshin " + mc.intBunshin
			+ " | timeScale " + Time.timeScale;
	}
}
