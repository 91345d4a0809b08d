using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes with the objects, components and inspector values that the Unity scenes held.
/// Floor pieces are 4 wide with their top at y = -0.74; everything that scrolls moves 3 a second.
/// </summary>
public static class Scenes
{
	const float Speed = 3;

	static GameObject Obj(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector2(x, y);
		return go;
	}

	static T Box<T>(GameObject go, float w, float h, bool trigger = false) where T : Collider2D, new()
	{
		T c = go.AddComponent<T>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return c;
	}

	static void Sound(GameObject go, string clip) => go.AddComponent<AudioSource>().clip = new AudioClip(clip);

	static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);

	/// <summary>A hanzo that rides its floor piece, with the Animator, AudioSource and trigger its script uses.</summary>
	static GameObject Rider(string name, GameObject piece)
	{
		GameObject go = Obj(name, 0.5f, -0.34f, "Untagged", piece);
		go.AddComponent<Animator>();
		Sound(go, "hit");
		Box<BoxCollider2D>(go, 0.5f, 0.8f, true);
		return go;
	}

	/// <summary>A prefab that scrolls at the floor's speed, leaves smoke when a star hits it and sounds on a kill.</summary>
	static GameObject Hazard<T>(string name, float w, float h, GameObject smoke) where T : MonoBehaviour, new()
	{
		GameObject go = Prefab(Obj(name, 0, 0));
		T script = go.AddComponent<T>();
		typeof(T).GetField("speed").SetValue(script, Speed);
		typeof(T).GetField("waponPrefab").SetValue(script, smoke);
		Sound(go, "hit");
		Box<BoxCollider2D>(go, w, h, true);
		return go;
	}

	/// <summary>A floor piece with its spawn points: spears, samurai, the third obstacle and a scroll.</summary>
	static GameObject Floor(float x, Dictionary<string, GameObject> p, GameObject third)
	{
		GameObject floor = Obj("floor", x, -1.24f, "Stage");
		FloorScroller s = floor.AddComponent<FloorScroller>();
		s.speed = Speed;
		s.endPojition = -12;
		Box<BoxCollider2D>(floor, 4, 1);
		(string, float, float, GameObject)[] points =
			{ ("enemy1", -1.5f, 0.9f, p["takeyari"]), ("enemy2", 1.5f, 0.9f, p["new_samurai"]), ("enemy3", 0.5f, 0.9f, third), ("items", -0.5f, 1f, p["makimono"]) };
		foreach (var (name, px, py, prefab) in points)
			Obj(name, x + px, -1.24f + py, "Untagged", floor).AddComponent<MakeEnemy>().generatePrefab = prefab;
		return floor;
	}

	public static void BuildMain()
	{
		Engine.Reset();
		var p = new Dictionary<string, GameObject>();
		GameObject smoke = Prefab(Obj("smoke", 0, 0));
		smoke.AddComponent<SpriteRenderer>();

		GameObject spear = Hazard<takeyari>("takeyari", 0.3f, 1.2f, smoke);
		p["takeyari"] = spear;
		GameObject samuraiObj = Prefab(Obj("new_samurai", 0, 0));
		samurai sa = samuraiObj.AddComponent<samurai>();
		sa.speed = Speed;
		sa.waponPrefab = smoke;
		samuraiObj.AddComponent<Animator>();
		Sound(samuraiObj, "slash");
		Box<BoxCollider2D>(samuraiObj, 1.2f, 0.8f);
		Box<BoxCollider2D>(samuraiObj, 2.4f, 0.8f, true);
		p["new_samurai"] = samuraiObj;
		GameObject hanzoObj = Hazard<hanzo>("hanzo", 0.5f, 0.8f, smoke);
		hanzoObj.AddComponent<Animator>();
		p["hanzo"] = hanzoObj;
		GameObject fire = Hazard<Fires>("Fires", 0.5f, 0.8f, smoke);
		p["Fires"] = fire;

		GameObject maki = Prefab(Obj("makimono", 0, 0));
		maki.AddComponent<makimono>().speed = Speed;
		Box<BoxCollider2D>(maki, 0.4f, 0.4f, true);
		p["makimono"] = maki;

		GameObject shuriken = Hazard<syuriken>("syuriken", 0.3f, 0.3f, smoke);

		GameObject star = Prefab(Obj("star", 0, 0, "wapon"));
		Box<BoxCollider2D>(star, 0.3f, 0.3f, true);
		Rigidbody2D sb = star.AddComponent<Rigidbody2D>();
		sb.gravityScale = 0;
		sb.velocity = new Vector2(6, 0);

		// Layouts spread over the 14 slots: plain, a Rock block, a pit over endobj, and the two
		// hanzos that ride their piece.
		GameObject plainHanzo = Prefab(Floor(0, p, hanzoObj));
		GameObject plainFire = Prefab(Floor(0, p, fire));
		GameObject rock = Floor(0, p, hanzoObj);
		Box<BoxCollider2D>(Obj("rock", 0, -0.34f, "Rock", rock), 0.8f, 0.8f);
		GameObject pit = Floor(0, p, fire);
		pit.GetComponent<BoxCollider2D>().size = new Vector2(2.4f, 1);
		pit.GetComponent<BoxCollider2D>().offset = new Vector2(-0.8f, 0);
		Box<BoxCollider2D>(Obj("floorR", 1.8f, -1.24f, "Stage", pit), 0.4f, 1);
		Box<BoxCollider2D>(Obj("pit", 1, -1.74f, "endobj", pit), 1.2f, 1);
		GameObject ceilingPiece = Floor(0, p, hanzoObj);
		hanzoCeiling hc = Rider("hanzoCeiling", ceilingPiece).AddComponent<hanzoCeiling>();
		hc.speed = 0.8f;
		hc.waponPrefab = smoke;
		GameObject hiddenPiece = Floor(0, p, fire);
		Rider("hanzoHidden", hiddenPiece).AddComponent<hanzoHidden>().waponPrefab = smoke;
		GameObject[] layouts = { plainHanzo, plainFire, Prefab(rock), Prefab(pit), Prefab(ceilingPiece), Prefab(hiddenPiece) };

		GameObject gc = Obj("GameController", 10, -0.34f);
		mainController mc = gc.AddComponent<mainController>();
		for (int i = 1; i <= 14; i++)
			typeof(mainController).GetField("objFloor" + i).SetValue(mc, layouts[(i - 1) % layouts.Length]);
		gc.AddComponent<ScoreController>().scoreText = Obj("Score", 0, 5).AddComponent<Text>();
		makiController mk = gc.AddComponent<makiController>();
		mk.scoreText = Obj("MakiCount", 1, 5).AddComponent<Text>();
		mk.maki_prefab = maki;
		mk.maxMaki = 3;
		EnemyController ec = gc.AddComponent<EnemyController>();
		ec.enemyPrefab1 = shuriken;
		ec.maxEnemy = 3;
		Sound(gc, "music");
		gc.GetComponent<ScoreController>().scoreText.text = mk.scoreText.text = "0";

		GameObject ninja = Obj("NinjaMain", -2, 1, "Player");
		ninja.AddComponent<Ninja>();
		ninja.AddComponent<Rigidbody2D>();
		ninja.AddComponent<Animator>();
		foreach (string clip in new[] { "jump", "land", "death", "scroll", "clone" })
			Sound(ninja, clip);
		ninja.AddComponent<SpriteRenderer>();
		Box<BoxCollider2D>(ninja, 0.4f, 0.8f);

		GameObject kaku = Obj("kaku", -2, 6);
		kaku.AddComponent<maruta>();
		kaku.AddComponent<Animator>();
		Sound(kaku, "log");
		foreach (var (name, offset) in new[] { ("NinjaMainSP1", -0.6f), ("NinjaMainSP2", -1.2f) })
		{
			GameObject clone = Obj(name, -2, 16);
			Bunshin b = clone.AddComponent<Bunshin>();
			b.pojition = offset;
			b.alpha = 0.5f;
			b.nObj = ninja;
			b.mObj = gc;
			clone.AddComponent<SpriteRenderer>();
		}

		for (float x = -8; x <= 20; x += 4)
			Object.Instantiate(plainHanzo, new Vector2(x, -1.24f), Quaternion.identity).name = "floor";
		Box<BoxCollider2D>(Obj("wall", -7, 0, "Destroys"), 1, 20);
		GameObject ceiling = Obj("ceiling", 4, 3);
		ceiling.AddComponent<ceilingScript>();
		Box<EdgeCollider2D>(ceiling, 40, 0.1f);
		Obj("PausePanel", 0, 10).AddComponent<UImoveTest>();

		GameObject banner = Obj("ArtBanner", 0, 12);
		NMoveTest nm = banner.AddComponent<NMoveTest>();
		nm.nObj = ninja;
		nm.mObj = gc;
		nm.ArtInji = Obj("ArtInji", 0, 12, "Untagged", banner);
		nm.ArtInji.AddComponent<Animator>().AddState("inji_play", "play", 0.5f);
		nm.ArtKuji = Obj("ArtKuji", 0, 12, "Untagged", banner);
		nm.ArtKuji.AddComponent<Animator>();
		nm.SP1 = Obj("SP1", 0, 12);
		nm.SP1.AddComponent<SpriteRenderer>();
		nm.SP2 = Obj("SP2", 0, 12);
		nm.SP2.AddComponent<SpriteRenderer>();
		nm.inPosition = new Vector2(0, 0);
		nm.outPosition = new Vector2(0, 12);
		Sound(banner, "banner");
		Sound(banner, "effect");

		ArtButton ab = Obj("ArtButtons", 0, -4).AddComponent<ArtButton>();
		ab.nin = banner;
		ab.ninja = ninja;
		ab.mObj = gc;
		ab.waponPrefab = star;
		Sound(ab.gameObject, "art");
		int[] counts = { 0, 1, 2, 4 };
		GameObject[] labels = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			labels[i] = Obj("moji" + (i + 1), i, -4);
			alphaSetting a = labels[i].AddComponent<alphaSetting>();
			a.mObj = gc;
			a.setCount = counts[i];
			labels[i].AddComponent<Image>();
			Sound(labels[i], "throw");
		}
		(ab.ArtStr1, ab.ArtStr2, ab.ArtStr3, ab.ArtStr4) = (labels[0], labels[1], labels[2], labels[3]);
		Engine.Step();
	}

	public static void BuildTests()
	{
		Engine.Reset();
		GameObject jumper = Obj("jumper", 0, 0);
		jumper.AddComponent<JumpTest>();
		Box<BoxCollider2D>(jumper, 1, 1);
		jumper.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<BoxCollider2D>(Obj("ground", 0, -1), 10, 1);
		iTweenTest it = Obj("iTweenTest", 0, 0).AddComponent<iTweenTest>();
		it.moveObj = Obj("moveObj", -2, 0);
		it.scaleObj = Obj("scaleObj", 0, 2);
		it.scaleObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		it.rotateObj = Obj("rotateObj", 2, 2);
		buttonTest bt = Obj("buttonTest", 0, 0).AddComponent<buttonTest>();
		bt.obj = Obj("button", 0, -3);
		bt.obj.AddComponent<RectTransform>().sizeDelta = new Vector2(130, 130);
		Engine.Step();
	}
}
