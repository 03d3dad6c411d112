// The scenes of the game, built in code from the game's scripts as the editor's scene files would
// hold them: objects, prefabs and the values set on them. No rule of the game lives here.
using UnityEngine;

/// <summary>
/// Each builder creates objects that the GameObject constructor adds straight to the running scene,
/// so the caller clears the engine first, as Program does; within a frame the engine starts scripts
/// in the order their objects were made.
/// </summary>
public static class Scenes
{
	/// <summary>The item keys that CalculateNewItems counts, in its order: seven explosives, the
	/// ninety-two items of batches 1 to 5, then the four specials.</summary>
	public static readonly string[] itemKeys = "Bomb GasTank Dynamite Grenade Missile SharkRocket TNT Car Doraemon JustinBieber MaskRider SafetyBox Superman ToiletBowl Tv Dustbin Mailbox Pikachu Spongebob Sunflower Apple Facebook GentlemanHat Poop PotFlower SafetyRing TrafficCone BumbleBee Cannon Shrek UFO AngryBird BoulderRock HarryPotter Ironman Kennel MasterYoda Ninja WoodenCrate Cactus CowboyHat Dragonball Pokeball ToiletPump TreeLog Avatar Barney EdwardCullen Fridge Goku Helicopter Hulk Anchor Anvil Axe GreenPig Monster MorningStar Saw Bowling HighHeel Kryptonite MSN YellowBoot Batman Eagle Mario Shark Spiderman Submarine Barrel Chainsaw DoodleJump Patrick WarAxe Zombie Dumbbell Kite MarioCube RubicCube SpikyBat VikingHelmet DiscSaw EasternIslandHead Terminator WarTank DartVader KungfuPanda Majinbu ScreamKiller Ultraman Wolverine AnimalTrap Brick Dart FrenchBread GreenLantern Shuriken Trophy BlueScroll FirstAidKit RedScroll 2x".Split(' ');

	/// <summary>Small, medium and big counts of batches 1 to 5, as each ItemArray's comment gives them.</summary>
	static readonly int[][] batchSizes = { new[] { 7, 5, 8 }, new[] { 6, 8, 4 }, new[] { 5, 7, 7 }, new[] { 6, 6, 6 }, new[] { 7, 6, 4 } };

	/// <summary>
	/// Each name is the pose's object name and the Player field that gets its sprite, and with
	/// _anim appended the field that gets its animation; Game.poses keeps the same order and count
	/// of fourteen.
	/// </summary>
	static readonly string[] poses = { "idleLeft", "idleRight", "attackLeft0", "attackLeft1", "attackLeft2", "attackRight0", "attackRight1", "attackRight2", "hitLeft", "hitRight", "comboLeft", "comboRight", "loseLeft", "loseRight" };

	public class Menu
	{
		public Button creditsPrev, creditsNext, tutoPrev, tutoNext, indexPrev, indexNext;
		public CreditsPage credits;
		public TutorialPage tutorial;
		public ItemIndexScroll index;
		/// <summary>
		/// Seven pages hold the 103 item icons, fifteen to a page.
		/// </summary>
		public GameObject[] indexPages = new GameObject[7];
		public FlyingItems flying;
		public Animation[] flyingItems = new Animation[7];
	}

	/// <summary>
	/// What Program reads each frame; time stays null except in arcade.
	/// </summary>
	public class Game
	{
		public Player player;
		public exSprite[] poses = new exSprite[14];
		public Button comboL, comboM, comboR;
		public ScoreBoard board;
		public ItemSpawn spawn;
		public GiantSpawn giants;
		public exSpriteFont score, best, time;
		public AudioSource music;
	}

	/// <summary>
	/// The parent is set before the position, and the position setter stores it relative to the
	/// parent, so x and y are world coordinates, not offsets.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>Sets a script's field by name, as a scene file does.</summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

	/// <summary>Gives every sound field of a script a clip named after the field.</summary>
	static void Sounds(object script)
	{
		// Type.GetFields returns public fields only, so only public AudioClip fields get a clip.
		foreach (var f in script.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip(f.Name));
	}

	/// <summary>
	/// The frames carry no data; the clip gets only a name, a wrap mode and a frame count.
	/// </summary>
	public static exSpriteAnimClip Clip(string name, int frames, WrapMode wrap = WrapMode.Once)
	{
		var clip = new exSpriteAnimClip { name = name, wrapMode = wrap };
		for (int i = 0; i < frames; i++)
			clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo());
		return clip;
	}

	static exSpriteAnimation Anim(GameObject go, params exSpriteAnimClip[] clips)
	{
		var anim = go.AddComponent<exSpriteAnimation>();
		// The first clip becomes the default, so at least one clip must be given; clips[0] throws
		// on an empty list.
		anim.defaultAnimation = clips[0];
		foreach (var clip in clips)
			anim.AddAnimation(clip.name, clip);
		return anim;
	}

	static void Box(GameObject go, float width, float height, bool trigger = true)
	{
		var box = go.AddComponent<BoxCollider>();
		// A depth of 100 covers objects that are all made at z 0, so only x and y decide overlaps.
		box.size = new Vector3(width, height, 100);
		box.isTrigger = trigger;
	}

	static Button MakeButton(string name, Transform parent = null)
	{
		var go = Obj(name, parent);
		go.AddComponent<AudioSource>();
		go.AddComponent<exSprite>();
		var button = go.AddComponent<Button>();
		Sounds(button);
		return button;
	}

	static exSpriteFont Font(string name, Transform parent = null, string text = "")
	{
		var font = Obj(name, parent).AddComponent<exSpriteFont>();
		font.text = text;
		return font;
	}

	public static void Intro() => Obj("IntroVideo").AddComponent<IntroVideo>();

	public static Menu BuildMenu()
	{
		var m = new Menu();
		// Made first, so its Start runs before the scripts of the pages in the menu's first frame.
		Obj("CalculateNewItems").AddComponent<CalculateNewItems>();

		m.flying = Obj("FlyingItems").AddComponent<FlyingItems>();
		for (int i = 0; i < 7; i++)
		{
			m.flyingItems[i] = Obj("FlyingItem" + (i + 1), m.flying.transform).AddComponent<Animation>();
			m.flyingItems[i].playAutomatically = false;
			// Not played on its own; each flying item's 2.8 s clip starts only when a script plays
			// it.
			m.flyingItems[i].clip = new AnimationClip { name = "FlyingItem", length = 2.8f };
			Set(m.flying, "item" + (i + 1), m.flyingItems[i]);
		}
		// The menu's own animation starts the loop with an event at its end.
		var menuIn = m.flying.gameObject.AddComponent<Animation>();
		menuIn.clip = new AnimationClip { name = "MenuIn", length = 1 };
		menuIn.clip.events.Add(new AnimationEvent { time = 1, functionName = "doLoop" });

		m.credits = Obj("Credits").AddComponent<CreditsPage>();
		m.credits.credits1 = Obj("Credits1", m.credits.transform);
		m.credits.credits2 = Obj("Credits2", m.credits.transform);
		m.credits.creditsPrev = m.creditsPrev = MakeButton("CreditsPrev", m.credits.transform);
		m.credits.creditsNext = m.creditsNext = MakeButton("CreditsNext", m.credits.transform);
		m.credits.creditsPage = Font("CreditsPage", m.credits.transform, "1 / 2");

		m.tutorial = Obj("Tutorial").AddComponent<TutorialPage>();
		// Nine pages, filling the fields tuto1 to tuto9.
		for (int i = 1; i <= 9; i++)
			Set(m.tutorial, "tuto" + i, Obj("Tuto" + i, m.tutorial.transform));
		m.tutorial.tutoPrev = m.tutoPrev = MakeButton("TutoPrev", m.tutorial.transform);
		m.tutorial.tutoNext = m.tutoNext = MakeButton("TutoNext", m.tutorial.transform);
		m.tutorial.tutoPageText = Font("TutoPage", m.tutorial.transform);

		m.index = Obj("ItemIndex").AddComponent<ItemIndexScroll>();
		for (int i = 0; i < 7; i++)
			Set(m.index, "page" + (i + 1), m.indexPages[i] = Obj("IndexPage" + (i + 1), m.index.transform));
		for (int k = 0; k < itemKeys.Length; k++)
		{
			// Fifteen icons a page: keys 0 to 14 go on page 1, and key 102, 2x, on page 7, as 102
			// / 15 is 6; page 7 holds keys 90 to 102.
			var icon = Obj(itemKeys[k], m.indexPages[k / 15].transform);
			Anim(icon, Clip("Locked", 1));
			// Locked is the default clip, while the unlocked clip loops and carries the item key
			// as its name, which Program compares to the icon's name.
			icon.AddComponent<ItemIndexIcon>().itemUnlockedIcon = Clip(itemKeys[k], 1, WrapMode.Loop);
		}
		m.index.prevButton = m.indexPrev = MakeButton("IndexPrev", m.index.transform);
		m.index.nextButton = m.indexNext = MakeButton("IndexNext", m.index.transform);
		m.index.pageText = Font("IndexPage", m.index.transform);
		return m;
	}

	/// <summary>gameMode 0 is survival, 1 arcade and 2 insane.</summary>
	public static Game BuildGame(int gameMode)
	{
		var g = new Game();
		g.score = Font("Score");
		g.best = Font("BestScore");
		// Arcade gets a countdown text and the Monk animation, and the other modes get an HP bar.
		if (gameMode == 1)
		{
			g.time = Font("TimeCountDown");
			Anim(Obj("Monk"), Clip("Monk", 4));
		}
		else
			Obj("HP_Bar_Front").AddComponent<exSprite>();
		foreach (var icon in new[] { "Icon_2x", "Icon_Combo1", "Icon_Combo2", "Icon_Combo3" })
			Obj(icon).AddComponent<exSprite>().color = new Color(0.2f, 0.2f, 0.2f);
		// ComboButtonL and ComboButtonM share direction 0, with M alone set as superCombo;
		// ComboButtonR has direction 1.
		g.comboL = ComboButton("ComboButtonL", 0, false);
		g.comboM = ComboButton("ComboButtonM", 0, true);
		g.comboR = ComboButton("ComboButtonR", 1, false);
		Obj("DamageEffect").AddComponent<exSprite>().gameObject.AddComponent<DamageEffect>();

		g.board = Obj("ScoreBoard").AddComponent<ScoreBoard>();
		g.board.ko = Obj("KO", g.board.transform);
		g.board.result = Obj("Result", g.board.transform);
		g.board.resultScore = Font("ResultScore", g.board.result.transform);
		g.board.resultBest = Font("ResultBest", g.board.result.transform);
		g.board.resultTime = Font("ResultTime", g.board.result.transform);
		g.board.resultItems = Font("ResultItems", g.board.result.transform);
		// Both start hidden; ScoreBoard.showKO and showResult set them active, and Program watches
		// these flags to print KO and the result.
		g.board.ko.active = g.board.result.active = false;

		var playerObject = Obj("Player");
		// GameObject.FindWithTag("Player") finds this object.
		playerObject.tag = "Player";
		playerObject.AddComponent<AudioSource>();
		var p = g.player = playerObject.AddComponent<Player>();
		p.gameMode = gameMode;
		Sounds(p);
		for (int i = 0; i < poses.Length; i++)
		{
			var go = Obj(poses[i], playerObject.transform);
			g.poses[i] = go.AddComponent<exSprite>();
			g.poses[i].height = 200;
			Set(p, poses[i], g.poses[i]);
			// Both combo poses share the Betty_Combo clip; idle clips loop and the others play
			// once, all with four frames.
			string clip = poses[i].StartsWith("combo") ? "Betty_Combo" : poses[i];
			Set(p, poses[i] + "_anim", Anim(go, Clip(clip, 4, poses[i].StartsWith("idle") ? WrapMode.Loop : WrapMode.Once)));
		}
		// The boxes are 200 high around the player's origin: the left trigger spans x -250 to -50,
		// the right 50 to 250 and the center -50 to 50, so the three meet without a gap.
		p.leftTrigger = Trigger<TriggerSide>("LeftTrigger", playerObject, -150, 200);
		p.rightTrigger = Trigger<TriggerSide>("RightTrigger", playerObject, 150, 200);
		p.centerTrigger = Trigger<TriggerPlayer>("CenterTrigger", playerObject, 0, 100);
		p.leftIceWall = IceWall("LeftIceWall", playerObject, -320);
		p.rightIceWall = IceWall("RightIceWall", playerObject, 320);
		// Each effect is taken out of the scene by Engine.Prefab and kept only as a template to
		// copy.
		foreach (var effect in new[] { "comboFireL", "comboFireR", "good", "great", "excellent", "fantastic", "unbelievable", "doubleScore", "fxSmall", "fxMedium", "fxBig", "fxExplosion", "fxBlue", "fxRed" })
			Set(p, effect, Engine.Prefab(Obj(effect)));
		p.addScore = ScorePopup("AddScore");
		p.minusScore = ScorePopup("MinusScore");
		p.comboLensFlare = Obj("ComboLensFlare");
		p.comboLensFlare.AddComponent<exSprite>();
		p.comboLensFlare.AddComponent<Fx_LensFlare>();
		var flare = p.comboLensFlare.AddComponent<Animation>();
		flare.clip = new AnimationClip { name = "LensFlare", length = 1.5f };
		flare.clip.events.Add(new AnimationEvent { time = 0.5f, functionName = "playerCombo" });
		flare.clip.events.Add(new AnimationEvent { time = 1.2f, functionName = "fadeOut" });
		flare.clip.events.Add(new AnimationEvent { time = 1.5f, functionName = "remove" });
		// It is made a prefab only after all its parts are in place, since Engine.Prefab just
		// removes it and its children from the scene.
		Engine.Prefab(p.comboLensFlare);

		var spawner = Obj("ItemSpawn");
		spawner.AddComponent<AudioSource>();
		var s = g.spawn = spawner.AddComponent<ItemSpawn>();
		s.insaneMode = gameMode == 2;
		Sounds(s);
		// The spawn points at x -1200 and 1200 lie inside the kill zones at ±1600, which span 1500
		// to 1700 on either side.
		s.spawnL = Obj("ItemSpawnL", null, -1200).AddComponent<exSprite>().transform;
		s.spawnR = Obj("ItemSpawnR", null, 1200).AddComponent<exSprite>().transform;
		// key walks itemKeys in order: 0 to 6 for the explosives and 7 to 98 for the five batches;
		// the specials are taken by name from their own list.
		int key = 0;
		var explosive = Obj("ArrayExplosive").AddComponent<ItemArray_Explosive>();
		// The first three are small, the next two medium and the last two big, as insane mode draws them.
		for (int i = 0; i < 7; i++)
			Set(explosive, "item" + (i + 1), ItemPrefab(itemKeys[key++], 1, i < 3 ? 0 : i < 5 ? 1 : 2));
		s.arrayExplosive = explosive.gameObject;
		var batches = new Component[] { Obj("ArrayBatch1").AddComponent<ItemArray_Batch1>(), Obj("ArrayBatch2").AddComponent<ItemArray_Batch2>(), Obj("ArrayBatch3").AddComponent<ItemArray_Batch3>(), Obj("ArrayBatch4").AddComponent<ItemArray_Batch4>(), Obj("ArrayBatch5").AddComponent<ItemArray_Batch5>() };
		for (int b = 0; b < 5; b++)
		{
			int n = 0;
			for (int size = 0; size < 3; size++)
				for (int i = 0; i < batchSizes[b][size]; i++)
					Set(batches[b], "item" + ++n, ItemPrefab(itemKeys[key++], 0, size));
			Set(s, "arrayBatch" + (b + 1), batches[b].gameObject);
		}
		var special = Obj("ArraySpecial").AddComponent<ItemArray_Special>();
		// Slots 0 to 3 hold types 2 to 5, which TriggerPlayer reads as heal, combo charge, ice wall and 2x.
		var specials = new[] { "FirstAidKit", "RedScroll", "BlueScroll", "2x" };
		for (int i = 0; i < 4; i++)
			Set(special, "item" + (i + 1), ItemPrefab(specials[i], 2 + i, 0));
		s.arraySpecial = special.gameObject;

		g.giants = Obj("GiantSpawn").AddComponent<GiantSpawn>();
		g.giants.spawnL = Obj("GiantSpawnL", null, -400).transform;
		g.giants.spawnR = Obj("GiantSpawnR", null, 400).transform;
		var giantObject = Obj("WoodenGiant");
		giantObject.AddComponent<AudioSource>();
		var giant = giantObject.AddComponent<WoodenGiant>();
		Sounds(giant);
		giant.body = Obj("Body", giantObject.transform);
		giant.body.AddComponent<exSprite>();
		foreach (var part in new[] { "fire0", "fire1", "fire2", "explosion0", "explosion1", "explosion2", "explosion3", "explosion4", "explosion5", "explosion6", "explosion7", "explosion8" })
			Set(giant, part, Obj(part, giantObject.transform));
		// The giant and all its children leave the scene and are kept only in giantPrefab.
		g.giants.giantPrefab = Engine.Prefab(giantObject);

		// Kill zones beyond the left, right and top edges.
		foreach (var (x, y, width, height) in new[] { (-1600f, 0f, 200f, 4000f), (1600f, 0f, 200f, 4000f), (0f, 1200f, 4000f, 200f) })
		{
			// The left zone spans x -1700 to -1500 and y -2000 to 2000; the top one spans y 1100
			// to 1300. The zones have no Rigidbody, so the engine only pairs them with bodies such
			// as items.
			var zone = Obj("DestroyItem", null, x, y);
			Box(zone, width, height);
			zone.AddComponent<DestroyItem>();
		}

		var musicObject = Obj("IngameMusic");
		g.music = musicObject.AddComponent<AudioSource>();
		g.music.clip = new AudioClip("IngameMusic");
		g.music.Play();
		musicObject.AddComponent<CheckIngameBgMusic>();
		return g;
	}

	static Button ComboButton(string name, int direction, bool super)
	{
		var button = MakeButton(name);
		var combo = button.gameObject.AddComponent<ComboButton>();
		combo.comboDirection = direction;
		combo.superCombo = super;
		button.gameObject.AddComponent<ComboButtonFlashes>();
		return button;
	}

	static GameObject Trigger<T>(string name, GameObject player, float x, float width) where T : Component, new()
	{
		// The box is a trigger 200 high, placed at world x; with the player at the origin, that is
		// also its offset.
		var go = Obj(name, player.transform, x);
		Box(go, width, 200);
		go.AddComponent<T>();
		return go;
	}

	static GameObject IceWall(string name, GameObject player, float x)
	{
		var go = Obj(name, player.transform, x);
		go.AddComponent<exSprite>();
		Anim(go, Clip("IceWall_Formation", 5), Clip("IceWall_Destroy", 5));
		go.AddComponent<IceWall>().started = false;
		// The box is 40 wide and a trigger, placed ±320 from the player's origin.
		Box(go, 40, 200);
		return go;
	}

	static GameObject ScorePopup(string name)
	{
		var go = Obj(name);
		go.AddComponent<exSpriteFont>();
		go.AddComponent<FlyingScore>();
		return Engine.Prefab(go);
	}

	/// <summary>Type 0 is a regular item of the given size, 1 an explosive, 2 to 5 the specials.</summary>
	static GameObject ItemPrefab(string key, int type, int size)
	{
		var go = Obj(key);
		var item = go.AddComponent<Item>();
		item.itemName = key;
		item.type = type;
		item.size = size;
		// Regular items score 10, 20 or 30 for size 0, 1 or 2 and have power 10, 15 or 20;
		// explosives score 50 with power 25, and specials 100 with power 20.
		item.score = type == 0 ? 10 * (size + 1) : type == 1 ? 50 : 100;
		item.power = type == 0 ? 10 + 5 * size : type == 1 ? 25 : 20;
		go.AddComponent<Rigidbody>();
		// A solid 40 by 40 box with a Rigidbody, so the engine sends it trigger messages when it
		// meets a trigger box.
		Box(go, 40, 40, false);
		return Engine.Prefab(go);
	}
}
