// The example: starts one of the game's scenes under the stand-in engine at 60 frames a second in
// real time, turns typed keys into input and prints what the screen shows.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "intro";
string[] modes = { "survival", "arcade", "insane" };
if (scene != "intro" && scene != "menu" && !modes.Contains(scene))
{
	Console.WriteLine("scenes: intro, menu, survival, arcade, insane");
	return 1;
}
PlayerPrefs.path = "playerprefs.txt";

var keys = new ConcurrentQueue<char>();
bool inputEnded = false;
// Console.KeyAvailable throws when input is redirected, so piped keys are read on a background
// thread instead; inputEnded marks the end of the stream and lets the menu loop finish.
if (Console.IsInputRedirected)
	new Thread(() =>
	{
		int c;
		while ((c = Console.In.Read()) >= 0)
			keys.Enqueue((char)c);
		inputEnded = true;
	}) { IsBackground = true }.Start();

Engine.Clear();
Scenes.Menu menu = null;
Scenes.Game game = null;
if (scene == "intro")
	Scenes.Intro();
else if (scene == "menu")
	menu = StartMenu();
else
{
	game = Scenes.BuildGame(Array.IndexOf(modes, scene));
	Console.WriteLine("keys: a, d attack left and right; j, k, l press combo buttons L, M, R; q quits");
}

var clock = Stopwatch.StartNew();
bool releaseDue = false, koShown = false;
long frame = 0, menuPrintAt = -1, lastKeyFrame = 0;
string labels = null, pose = null, flying = null;
while (true)
{
	// Typed keys are polled here only when input is not piped, and both paths feed the same queue.
	while (!Console.IsInputRedirected && Console.KeyAvailable)
		keys.Enqueue(Console.ReadKey(true).KeyChar);
	// A key is taken at most once a frame, and a button press spans two frames: the down frame,
	// then a release frame in which no key is taken. Pressing j at frame 5 presses comboL, frame 6
	// releases it, and the next key waits for frame 7.
	if (releaseDue)
	{
		Input.mouseButtonUp = true;
		releaseDue = false;
	}
	else if (keys.TryDequeue(out char key))
	{
		if (key == 'q')
			break;
		lastKeyFrame = frame;
		// In the menu, keys 1 to 6 give indexes 0 to 5. In a game only j, k and l name a button.
		// Any other key, or the intro, gives null.
		Button button = menu != null ? "123456".IndexOf(key) switch
		{
			0 => menu.creditsPrev, 1 => menu.creditsNext, 2 => menu.tutoPrev, 3 => menu.tutoNext, 4 => menu.indexPrev, 5 => menu.indexNext, _ => null
		} : game == null ? null : key == 'j' ? game.comboL : key == 'k' ? game.comboM : key == 'l' ? game.comboR : null;
		if (button != null)
		{
			Input.mouseDownOn = button.gameObject;
			releaseDue = true;
		}
		// Engine.Step clears keysDown after the frame, so an attack key counts for one frame only.
		if (game != null && (key == 'a' || key == 'd'))
			Input.keysDown.Add(key == 'a' ? KeyCode.A : KeyCode.D);
	}

	// A scene's first frame loads it and takes no time, as its clocks start there.
	Engine.Step(frame == 0 ? 0 : 1 / 60f);
	frame++;

	if (Handheld.movie != null)
	{
		Console.WriteLine("movie: " + Handheld.movie);
		Handheld.movie = null;
	}
	if (Application.levelToLoad == "LoadingMenu")
	{
		Console.WriteLine("level: LoadingMenu");
		Engine.Clear();
		menu = StartMenu();
		// Resetting frame makes the menu's first Step take no time, and the clock restart makes
		// the n/60 pacing count from the new scene.
		frame = lastKeyFrame = 0;
		clock.Restart();
		continue;
	}
	if (menu != null)
	{
		if (frame == 1)
			Console.WriteLine("items unlocked: " + PlayerPrefs.GetInt("itemsUnlocked", 0));
		string shown = "flying items shown: " + menu.flyingItems.Count(i => i.gameObject.active);
		if (shown != flying)
			Console.WriteLine(flying = shown);
		string now = $"credits {menu.credits.creditsPage.text} | tutorial {menu.tutorial.tutoPageText.text} | index {menu.index.pageText.text}";
		if (now != labels)
		{
			labels = now;
			menuPrintAt = frame + 1;
		}
		// One frame later, so that the icons of a page just shown have started.
		if (frame == menuPrintAt)
		{
			var page = menu.indexPages.First(p => p.active);
			// An icon counts as unlocked when its playing clip carries its own item name;
			// BuildMenu gives each icon a Locked default clip and an unlocked clip named after its
			// key.
			var unlocked = page.transform.Cast<Transform>().Where(icon => ((exSpriteAnimation)icon.GetComponent(typeof(exSpriteAnimation))).playing?.name == icon.name);
			Console.WriteLine(labels + " | unlocked: " + string.Join(", ", unlocked.Select(icon => icon.name)));
		}
		// Piped input that has ended ends the menu, once the last key has had half a second to show.
		if (inputEnded && keys.IsEmpty && frame > lastKeyFrame + 30 && frame > menuPrintAt)
			break;
	}
	if (game != null)
	{
		var player = game.player;
		string shown = game.poses.First(p => p.enabled).gameObject.name;
		if (shown != pose)
			Console.WriteLine("pose: " + (pose = shown));
		// This is true on frames 1, 61, 121 and so on, which gives one status line a second from
		// the first frame.
		if (frame % 60 == 1)
			Console.WriteLine($"{(game.time != null ? game.time.text + " | " : "")}HP {player.hp} | {game.score.text} | {game.best.text} | combo {player.currentCombo} | 2x {(player.is2x ? "on" : "off")} | giant {(player.giant != null && player.giant.started ? "walking" : "none")}");
		if (game.board.ko.active && !koShown)
		{
			koShown = true;
			Console.WriteLine("KO");
		}
		if (game.board.result.active)
		{
			var b = game.board;
			Console.WriteLine($"RESULT score {b.resultScore.text} | {b.resultBest.text} | time {b.resultTime.text} | new items: {b.resultItems.text}");
			break;
		}
	}

	// Frame n is due at n/60 seconds on the clock. At frame 120 with 1.95 s elapsed it sleeps 50
	// ms; when behind, it does not sleep and the next frames catch up.
	var wait = TimeSpan.FromSeconds(frame / 60.0) - clock.Elapsed;
	if (wait > TimeSpan.Zero)
		Thread.Sleep(wait);
}
return 0;

Scenes.Menu StartMenu()
{
	Console.WriteLine("keys: 1, 2 credits prev, next; 3, 4 tutorial prev, next; 5, 6 item index prev, next; q quits");
	return Scenes.BuildMenu();
}
