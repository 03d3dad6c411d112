/*
 * Checks each job of the game by building the intro, menu or game scene from cleared preferences
 * and seed 7, stepping frames at 1/60 s and asserting what becomes visible or stored: the
 * requested movie and level, button states, page turning, item icons, flying menu items, spawning,
 * attacks, item effects, combos, the ice wall, the giant and the end of a game. Engine.Step(0)
 * runs the first frame before any time passes. Where a test calls Engine.Clear without Play.Fresh,
 * or uses Next, the stored preferences survive on purpose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, through the example's scenes.</summary>
public class JobTests
{
	[Fact]
	public void IntroRequestsTheMovieThenLoadsTheMenu()
	{
		Play.Fresh();
		Scenes.Intro();
		Engine.Step(0);
		Play.Frames(29);
		Assert.Null(Handheld.movie);
		Play.Frames(3);
		// The movie is requested between frame 30 and frame 32, about half a second in.
		Assert.Equal("Intro.mp4", Handheld.movie);
		Play.Frames(55);
		Assert.Null(Application.levelToLoad);
		Play.Frames(10);
		// The menu level is requested between frame 87 and frame 97 after the start.
		Assert.Equal("LoadingMenu", Application.levelToLoad);
	}

	[Fact]
	public void ButtonGoesFromBeganToStationaryToEndedAndClicksWhileSoundIsOn()
	{
		Play.Fresh();
		var button = Scenes.BuildMenu().creditsNext;
		Engine.Step(0);
		// Setting mouseDownOn is how a press on that button is simulated.
		Input.mouseDownOn = button.gameObject;
		Play.Frames(1);
		Assert.True(button.began);
		// While pressed the button is scaled to 1.1, and it returns to 1 when the press ends.
		Assert.Equal(1.1f, button.transform.localScale.x);
		Play.Frames(1);
		Assert.False(button.began);
		// began lasts one frame; a held press then shows stationary.
		Assert.True(button.stationary);
		Input.mouseButtonUp = true;
		Play.Frames(1);
		Assert.True(button.ended);
		Assert.Equal(1f, button.transform.localScale.x);
		Play.Frames(1);
		// ended also lasts a single frame, and the click sound plays once.
		Assert.False(button.ended);
		Assert.Equal(new[] { "clickSound" }, button.audio.played.Select(c => c.name));

		PlayerPrefs.SetInt("soundOnOff", 0);
		Play.Click(button);
		// With soundOnOff at 0, the click adds no new sound.
		Assert.Single(button.audio.played);
		// A tap released on the next frame leaves the button no longer held.
		Assert.False(button.stationary);

		// A button that does not scale still ends its press on release.
		button.doScale = false;
		Input.mouseDownOn = button.gameObject;
		// Two frames pass before release, so the press reaches stationary before it ends.
		Play.Frames(2);
		Input.mouseButtonUp = true;
		Play.Frames(1);
		Assert.True(button.ended);
		Assert.False(button.stationary);
	}

	[Fact]
	public void MenuPagesTurnBothWaysAndStopAtTheirEnds()
	{
		Play.Fresh();
		var menu = Scenes.BuildMenu();
		Engine.Step(0);
		// Cast<Transform> walks a transform's children; only children whose names end in a digit
		// count as pages.
		var pages = new[] { menu.credits.transform, menu.tutorial.transform }
			.Select(t => t.Cast<Transform>().Where(c => char.IsDigit(c.name.Last())).Select(c => c.gameObject).ToArray()).ToArray();

		// A release that no press began turns nothing.
		menu.tutoNext.ended = true;
		// ended is set by hand with no press before it, and the page stays at 1 of 9.
		Input.mouseButtonUp = true;
		Play.Frames(1);
		Assert.Equal("1 / 9", menu.tutorial.tutoPageText.text);

		Turns(menu.creditsPrev, menu.creditsNext, menu.credits.creditsPage, pages[0]);
		Turns(menu.tutoPrev, menu.tutoNext, menu.tutorial.tutoPageText, pages[1]);
		Turns(menu.indexPrev, menu.indexNext, menu.index.pageText, menu.indexPages);
	}

	/// <summary>
	/// Clicks next once per page, so the last click lands on the final page and must not move past
	/// it; prev is then clicked back down to page 1 and one step beyond.
	/// </summary>
	static void Turns(Button prev, Button next, exSpriteFont label, GameObject[] pages)
	{
		int count = pages.Length;
		void Shows(int page)
		{
			Assert.Equal(page + " / " + count, label.text);
			// Exactly one page object is active: the one with index page - 1.
			Assert.Equal(new[] { page - 1 }, Enumerable.Range(0, count).Where(i => pages[i].active));
		}
		for (int page = 1; page <= count; page++)
		{
			Shows(page);
			Play.Click(next);
		}
		// The extra next on the last page left it there.
		Shows(count);
		for (int page = count; page >= 1; page--)
		{
			Shows(page);
			Play.Click(prev);
		}
		// The extra prev on page 1 left it there.
		Shows(1);
	}

	[Fact]
	public void IconsShowUnlockedItemsAndTheCountIsStoredOnce()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("Bomb", 1);
		// Two items are unlocked before the menu is built.
		PlayerPrefs.SetInt("2x", 1);
		Scenes.BuildMenu();
		Engine.Step(0);
		exSpriteAnimation Icon(string key) => (exSpriteAnimation)GameObject.Find(key).GetComponent("exSpriteAnimation");
		// An unlocked icon plays a clip named after its item, while a locked icon plays nothing.
		Assert.Equal("Bomb", Icon("Bomb").playing.name);
		Assert.Null(Icon("GasTank").playing);
		Assert.Equal(2, PlayerPrefs.GetInt("itemsUnlocked"));
		// The flag records that the unlocked items have been counted.
		Assert.Equal(1, PlayerPrefs.GetInt("newItemsCalculated"));

		PlayerPrefs.SetInt("GasTank", 1);
		// Rebuilding without Fresh keeps the flag, so the newly unlocked GasTank is shown but the
		// count stays at 2.
		Engine.Clear();
		Scenes.BuildMenu();
		Engine.Step(0);
		Assert.Equal("GasTank", Icon("GasTank").playing.name);
		Assert.Equal(2, PlayerPrefs.GetInt("itemsUnlocked"));
	}

	[Fact]
	public void FlyingItemsStartInTwoGroupsAndLoopUntilStopped()
	{
		Play.Fresh();
		var menu = Scenes.BuildMenu();
		Engine.Step(0);
		Assert.DoesNotContain(menu.flyingItems, i => i.gameObject.active);
		Play.Seconds(1.05f);
		// After about a second, the items at even indices are flying.
		Assert.Equal(new[] { true, false, true, false, true, false, true }, menu.flyingItems.Select(i => i.gameObject.active));
		Play.Seconds(1.3f);
		// Item 1 is still waiting at 2.35 s, yet every item is flying by 2.5 s.
		Assert.False(menu.flyingItems[1].gameObject.active);
		Play.Seconds(0.15f);
		Assert.All(menu.flyingItems, i => Assert.True(i.gameObject.active && i.isPlaying));
		Play.Seconds(2.8f);
		Assert.All(menu.flyingItems, i => Assert.True(i.isPlaying));
		menu.flying.stopLoop();
		Play.Seconds(2.9f);
		// After stopLoop, every item has stopped within 2.9 s.
		Assert.All(menu.flyingItems, i => Assert.False(i.isPlaying));
	}

	[Fact]
	public void ItemsSpawnSmallFirstFromTheLevelsPoolsAndNotDuringACombo()
	{
		var game = Play.Game(0, items: true);
		// A single spawn sound has played after the first frame.
		Assert.Single(game.spawn.audio.played);
		// Pool sizes at the default level; at level 3 they become 18, 20 and 19.
		Assert.Equal(new[] { 7, 5, 8 }, new[] { game.spawn.itemSmall.length, game.spawn.itemMedium.length, game.spawn.itemBig.length });
		game.spawn.enabled = false;
		Item[] Spawn(int count)
		{
			var before = Play.Items();
			for (int i = 0; i < count; i++)
				game.spawn.spawnItem();
			Play.Frames(1);
			// Returns only the type-0 items tagged New Item that were not there before this batch.
			return Play.Items().Except(before).Where(item => item.type == 0).ToArray();
		}
		// The first 15 spawns are all small, the next 15 add medium but no big, and big items show
		// up within the 20 after that.
		Assert.All(Spawn(15), item => Assert.Equal(0, item.size));
		var next = Spawn(15);
		Assert.Contains(next, item => item.size == 1);
		Assert.DoesNotContain(next, item => item.size == 2);
		Assert.Contains(Spawn(20), item => item.size == 2);

		Play.Fresh();
		// Fresh wipes the preferences, so the level is set after it and before the build.
		PlayerPrefs.SetInt("level", 3);
		game = Scenes.BuildGame(0);
		Engine.Step(0);
		game.player.centerTrigger.active = false;
		Assert.Equal(new[] { 18, 20, 19 }, new[] { game.spawn.itemSmall.length, game.spawn.itemMedium.length, game.spawn.itemBig.length });
		game.player.isCombo = true;
		Play.Seconds(10);
		// During ten seconds of combo, no further spawn happens.
		Assert.Single(game.spawn.audio.played);
		game.player.isCombo = false;
		Play.Seconds(2.6f);
		// Once the combo ends, the next spawn comes within 2.6 s.
		Assert.Equal(2, game.spawn.audio.played.Count);

		game = Play.Game(2, items: true);
		game.spawn.enabled = false;
		for (int i = 0; i < 60; i++)
			game.spawn.spawnItem();
		Play.Frames(1);
		// In mode 2 no type-0 item is spawned.
		Assert.DoesNotContain(Play.Items(), item => item.type == 0);
	}

	[Fact]
	public void AttackBatsAwayItemsOnItsSideAndReturnsToIdle()
	{
		var game = Play.Game(0);
		var player = game.player;
		// Placed at x 150 on side 1, which the D key attacks.
		var item = Play.Drop("Car", 150);
		Play.Frames(1);
		Play.Key(KeyCode.D);
		Assert.StartsWith("attackRight", Play.Pose(game));
		Assert.Equal("Old Item", item.tag);
		Assert.True(item.rigidbody.velocity.y >= 300);
		// Batting the Car away gives it an upward speed of at least 300, retags it Old Item and
		// adds 10 to the score.
		Assert.Equal(10, player.score);
		Play.Seconds(0.3f);
		Assert.Equal("idleRight", Play.Pose(game));

		player.get2x();
		Play.Drop("Tv", 150);
		Play.Frames(1);
		// A touch moving right attacks right, like the D key.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) } };
		Play.Frames(1);
		Assert.StartsWith("attackRight", Play.Pose(game));
		// With 2x active, batting the Tv away lifts the score from 10 to 50.
		Assert.Equal(50, player.score);
		// The fifth bat-away in a row is praised.
		for (int i = 0; i < 3; i++)
		{
			// Two bat-aways so far; three more make the fifth.
			Assert.DoesNotContain(player.audio.played, c => c.name == "goodSound");
			Play.Seconds(0.3f);
			Play.Drop("Car", 150);
			Play.Frames(1);
			Play.Key(KeyCode.D);
		}
		Assert.Contains(player.audio.played, c => c.name == "goodSound");

		game = Play.Game(2);
		Play.Key(KeyCode.A);
		// In mode 2 the keys are swapped: A attacks right and D attacks left.
		Assert.StartsWith("attackRight", Play.Pose(game));
		Play.Seconds(0.3f);
		Play.Key(KeyCode.D);
		Assert.StartsWith("attackLeft", Play.Pose(game));
	}

	[Fact]
	public void ItemsThatReachThePlayerHurtHealOrGiveTheirPower()
	{
		var game = Play.Game(0);
		var player = game.player;
		Play.Seconds(1.1f);
		void Lands(string key)
		{
			// Dropped at x 0, the item reaches the player on the next frame.
			Play.Drop(key, 0);
			Play.Frames(1);
		}
		player.score = 12;
		Lands("Car");
		Assert.Equal(90, player.hp);
		// The Car takes 10 hp and 5 points (12 to 7).
		Assert.Equal(7, player.score);
		Lands("Tv");
		Assert.Equal(75, player.hp);
		// The Tv takes 15 hp and brings the score down to 0.
		Assert.Equal(0, player.score);
		var bomb = Play.Drop("Bomb", 0);
		Play.Frames(1);
		Assert.True(bomb == null);
		// The bomb is destroyed on contact and takes 25 hp.
		Assert.Equal(50, player.hp);

		Lands("FirstAidKit");
		Assert.Equal(70, player.hp);
		// A first aid kit adds 20 hp and 100 points.
		Assert.Equal(100, player.score);
		Lands("FirstAidKit");
		Lands("FirstAidKit");
		// Two more kits would reach 110 hp, but hp stops at 100.
		Assert.Equal(100, player.hp);
		Lands("RedScroll");
		Assert.Equal(1, player.currentCombo);
		Lands("BlueScroll");
		Assert.True(player.canUseIceWall);
		Lands("2x");
		Assert.True(player.is2x);
		Assert.Equal(700, player.score);
		// Each special is listed once, in the order first met, even though FirstAidKit landed
		// three times.
		Assert.Equal(new[] { "FirstAidKit", "RedScroll", "BlueScroll", "2x" }, Enumerable.Range(0, player.newItems.length).Select(i => player.newItems[i]));
		Assert.Equal(1, PlayerPrefs.GetInt("RedScroll"));
		// Only specials are stored as unlocked, so the Car's key stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Car"));
	}

	[Fact]
	public void CombosSlowItemsKickThemForTripleScoreAndEndOnTheirClipOrAHit()
	{
		var game = Play.Game(0);
		var player = game.player;
		player.addCombo();
		Assert.True(game.comboL.gameObject.active && game.comboR.gameObject.active && !game.comboM.gameObject.active);
		player.addCombo();
		player.addCombo();
		// One combo shows the left and right buttons, while three show only the middle one.
		Assert.True(!game.comboL.gameObject.active && !game.comboR.gameObject.active && game.comboM.gameObject.active);

		// Placed at x -1000 and moving toward the centre at 800, mirrored by the Tv on the right.
		var left = Play.Drop("Car", -1000, 800);
		var right = Play.Drop("Tv", 1000, -800);
		Play.Frames(1);
		Play.Click(game.comboM);
		Assert.True(player.isComboSuper);
		// The super combo slows items to 80, a tenth of their speed.
		Assert.Equal(80, left.rigidbody.velocity.x, 2);
		Play.Seconds(0.6f);
		Assert.Equal(new[] { "Old Item", "Old Item" }, new[] { left.tag, right.tag });
		// Both kicks together give 90, the triple score in the test's name.
		Assert.Equal(90, player.score);
		Assert.Equal(-80, left.rigidbody.velocity.x, 2);
		Play.Seconds(0.4f);
		Assert.False(player.isComboSuper);
		// When the super combo ends, the kicked Car moves at the full 800 again, now away from the
		// centre.
		Assert.Equal(-800, left.rigidbody.velocity.x, 2);

		// A one-sided combo kicks only its side; a hit cancels it and restores the speed.
		player.addCombo();
		left = Play.Drop("Car", -1000, 800);
		right = Play.Drop("Tv", 1000, -800);
		Play.Frames(1);
		Play.Click(game.comboR);
		Assert.True(player.isCombo);
		Play.Seconds(0.6f);
		// The right-side combo kicks only the Tv; the Car keeps its tag and slowed speed, and the
		// score rises by 60.
		Assert.Equal(new[] { "New Item", "Old Item" }, new[] { left.tag, right.tag });
		Assert.Equal(150, player.score);
		Assert.Equal(80, left.rigidbody.velocity.x, 2);
		player.hit(10);
		Assert.False(player.isCombo);
		// The hit ends the combo and restores the Car's speed from 80 to 800.
		Assert.Equal(800, left.rigidbody.velocity.x, 2);
	}

	[Fact]
	public void IceWallRisesOnTheAttackedSideKnocksItemsAwayAndMeltsWhenItsTimeIsOver()
	{
		var game = Play.Game(0);
		var player = game.player;
		var wall = (exSpriteAnimation)player.rightIceWall.GetComponent("exSpriteAnimation");
		Assert.False(player.rightIceWall.active);
		player.canUseIceWall = true;
		Play.Key(KeyCode.D);
		Assert.True(player.rightIceWall.active);
		Assert.False(player.leftIceWall.active);
		Assert.False(player.canUseIceWall);
		// Using the wall spends canUseIceWall, and D raises the wall on the right side only.
		Assert.Equal("IceWall_Formation", wall.playing.name);
		var item = Play.Drop("Car", 320, -800);
		Play.Frames(1);
		Assert.Equal("Old Item", item.tag);
		// A Car moving left at 800 from x 320 is knocked back to the right.
		Assert.True(item.rigidbody.velocity.x > 0);

		Play.Seconds(5);
		player.canUseIceWall = true;
		Play.Key(KeyCode.D);
		Play.Seconds(9.8f);
		Assert.True(player.rightIceWall.active);
		// About 9.8 s after the second wall rises, it still stands but plays no clip.
		Assert.Null(wall.playing);
		Play.Seconds(0.3f);
		Assert.Equal("IceWall_Destroy", wall.playing.name);
		Play.Seconds(0.5f);
		// The destroy clip starts by 10.1 s, and the wall is gone by 10.6 s.
		Assert.False(player.rightIceWall.active);
	}

	[Fact]
	public void WoodenGiantComesAfterTenSecondsAndExplodesOnFifteenHitsOrAtTheCentre()
	{
		var game = Play.Game(0, giants: true);
		var player = game.player;
		Play.Seconds(9.9f);
		Assert.True(player.giant == null);
		Play.Seconds(0.2f);
		var giant = player.giant;
		// The giant arrives between 9.9 and 10.1 s, between x 395 and 400 on either side.
		Assert.True(giant != null && giant.started);
		Assert.InRange(System.Math.Abs(giant.transform.position.x), 395, 400);
		for (int i = 0; i < 15; i++)
		{
			Assert.True(giant.started);
			// Side 0 is attacked with A and the other side with D.
			Play.Key(giant.side == 0 ? KeyCode.A : KeyCode.D);
			Play.Seconds(0.3f);
		}
		Assert.False(giant.started);
		Play.Seconds(2);
		Assert.True(giant == null);
		// Fifteen hits stop the giant; it is gone within 2 s and the player has lost no hp.
		Assert.Equal(100, player.hp);

		player.hp = 250;
		Play.Seconds(10 + 17.5f + 1);
		// A giant left alone for 28.5 s reaches the centre and takes 200 hp, leaving 250 at 50.
		Assert.Equal(50, player.hp);
	}

	[Fact]
	public void GameEndsWithKOThenResultsAndKeepsTheBestScorePerMode()
	{
		var game = Play.Game(0);
		var player = game.player;
		player.score = 1234;
		player.hit(100);
		// A 100-point hit ends the game with the lose pose and KO; the results follow after about
		// a second.
		Assert.Equal("loseRight", Play.Pose(game));
		Assert.True(game.board.ko.active);
		Assert.False(game.board.result.active);
		Play.Seconds(1.05f);
		Assert.True(game.board.result.active);
		// The score is shown as eight digits padded with zeros.
		Assert.Equal("00001234", game.board.resultScore.text);
		Assert.Equal("BEST 00001234", game.board.resultBest.text);
		Assert.Equal(1234, PlayerPrefs.GetInt("bestScore_survival"));
		// Passing -1 as the default proves that comboUsed was stored as 0, not just left unset.
		Assert.Equal(0, PlayerPrefs.GetInt("comboUsed", -1));

		// Next keeps the preferences, so the new survival game shows the stored best.
		Assert.Equal("BEST 00001234", Next(0).best.text);
		var arcade = Next(1);
		Assert.Equal("BEST 00000000", arcade.best.text);
		Assert.Equal("02:00:00", arcade.time.text);
		arcade.player.hit(50);
		// In arcade mode a hit leaves hp at 100.
		Assert.Equal(100, arcade.player.hp);
		arcade.player.score = 500;
		Play.Seconds(119.9f);
		Assert.True(arcade.player.started);
		Play.Seconds(0.2f);
		// The two-minute arcade clock ends the game between 119.9 and 120.1 s.
		Assert.False(arcade.player.started);
		Assert.Equal("00:00:00", arcade.time.text);
		Assert.NotNull(((exSpriteAnimation)GameObject.Find("Monk").GetComponent("exSpriteAnimation")).playing);
		Assert.True(arcade.board.ko.active);
		Play.Seconds(1.05f);
		Assert.Equal("02:00", arcade.board.resultTime.text);
		Assert.Equal(500, PlayerPrefs.GetInt("bestScore_arcade"));
		// Each mode keeps its own best under its own key, so the arcade score leaves the survival
		// best unchanged.
		Assert.Equal(1234, PlayerPrefs.GetInt("bestScore_survival"));
	}

	/// <summary>
	/// Rebuilds a game without Play.Fresh, so preferences and the random sequence carry over;
	/// spawning is off, and the first frame has run.
	/// </summary>
	static Scenes.Game Next(int mode)
	{
		Engine.Clear();
		var game = Scenes.BuildGame(mode);
		game.spawn.enabled = false;
		Engine.Step(0);
		return game;
	}
}
