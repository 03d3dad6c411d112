/*
 * Drives a built game scene through the Play helpers and checks its effects frame by frame: the
 * damage overlay, the score popup, the combo button pulse and lens flare, removal of far items,
 * the music setting, spawn timing by phase, the odds of each drawn item, and which attack counts
 * bring praise. The engine, preferences and random generator are static, so each test starts from
 * Play.Game, which clears them all and seeds the generator with 7.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The screen effects, and the rules that the jobs rest on.</summary>
public class EffectTests
{
	[Fact]
	public void ScreenEffectsFlashRiseFadeAndGo()
	{
		var game = Play.Game(0);
		var player = game.player;
		var overlay = (exSprite)GameObject.Find("DamageEffect").GetComponent("exSprite");
		Assert.Equal(0, overlay.color.a);
		player.hit(10);
		Assert.Equal(1, overlay.color.a);
		// At 60 frames a second, 0.6 seconds is 36 frames; by then the overlay's alpha has faded
		// from 1 to 0 or below.
		Play.Seconds(0.6f);
		Assert.True(overlay.color.a <= 0);

		player.addScoreFx(10, Vector3.zero);
		var popup = GameObject.Find("AddScore");
		var text = (exSpriteFont)popup.GetComponent("exSpriteFont");
		Assert.Equal("+10", text.text);
		Play.Seconds(1);
		// One second after it appears, the popup has risen above y 140 and its top colour is
		// partly faded.
		Assert.True(popup.transform.position.y > 140 && text.topColor.a < 0.7f);
		Play.Seconds(1.6f);
		// Checked with == rather than Assert.Null, so the test relies on the object's own equality
		// to count a destroyed popup as null.
		Assert.True(popup == null);

		player.addCombo();
		var button = (exSprite)game.comboR.GetComponent("exSprite");
		// Samples the green channel once per frame for 60 frames, one second in all.
		var greens = Enumerable.Range(0, 60).Select(i => { Play.Frames(1); return button.color.g; }).ToArray();
		// The green must dip to 0.25 or lower and then climb back to 1 after that lowest point, so
		// a one-way fade fails.
		Assert.True(greens.Min() <= 0.25f && greens.Skip(System.Array.IndexOf(greens, greens.Min())).Max() >= 1);

		Play.Click(game.comboR);
		var flare = (exSprite)GameObject.Find("ComboLensFlare").GetComponent("exSprite");
		Assert.InRange(flare.color.a, 0.1f, 0.15f);
		Play.Seconds(0.8f);
		Assert.True(flare.color.a > 0.8f);
		Play.Seconds(0.5f);
		Assert.True(flare.color.a < 0.5f);
		Play.Seconds(0.3f);
		Assert.True(flare == null);

		// An item placed at x 1600 is gone after a single frame.
		var item = Play.Drop("Car", 1600);
		Play.Frames(1);
		Assert.True(item == null);

		Assert.True(game.music.isPlaying);
		PlayerPrefs.SetInt("musicOnOff", 0);
		// The scene is rebuilt without Play.Fresh, so the musicOnOff setting survives the rebuild.
		Engine.Clear();
		game = Scenes.BuildGame(0);
		Engine.Step(0);
		Assert.False(game.music.isPlaying);
	}

	[Fact]
	public void SpawnIntervalsRunSlowNormalFastAndRestartByTotalCount()
	{
		var game = Play.Game(1, items: true);
		game.player.centerTrigger.active = false;
		game.player.gameTime = 1000;
		var times = new System.Collections.Generic.List<float> { Time.time };
		while (times.Count < 160)
		{
			Play.Frames(1);
			// Each spawn adds a sound to the spawner's audio list, so a longer list marks a new
			// spawn; the first entry already exists after the first frame and matches times[0].
			if (game.spawn.audio.played.Count > times.Count)
				times.Add(Time.time);
		}
		// gaps[i] is the wait after spawn i + 1.
		var gaps = times.Zip(times.Skip(1), (a, b) => b - a).ToArray();
		void Phase(int first, int last, float min, float max)
		{
			for (int spawn = first; spawn <= last; spawn++)
				Assert.InRange(gaps[spawn - 1], min - 0.01f, max + 0.02f);
		}
		Phase(1, 5, 2.0f, 2.5f);
		Phase(6, 21, 0.8f, 2.0f);
		Phase(22, 30, 0.2f, 1.2f);
		// Spawn 31 is left out; from 32 the slow gaps come back, so the cycle restarts.
		Phase(32, 36, 2.0f, 2.5f);
		Phase(63, 78, 0.8f, 2.0f);
		Phase(141, 159, 0.2f, 1.2f);
	}

	[Fact]
	public void SpecialItemsAndExplosivesAreDrawnWithTheirOdds()
	{
		var game = Play.Game(0, items: true);
		// With the spawner's own timer off, only the calls below create items.
		game.spawn.enabled = false;
		for (int i = 0; i < 6600; i++)
			game.spawn.spawnItem();
		// The copies keep the prefabs' tag until their Start.
		var names = GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.GetComponent("Item") as Item).Where(item => item != null).Select(item => item.itemName).ToArray();
		// 6600 draws are 60 rounds of 110, so the expected counts are 300, 420, 300, 120 and 600;
		// each range allows 50 to 60 either way.
		int Count(string name) => names.Count(n => n == name);
		// Out of 110 draws: 5, 7, 5 and 2 for the specials, 10 for the explosives, only the first three at level 1.
		Assert.InRange(Count("FirstAidKit"), 250, 350);
		Assert.InRange(Count("RedScroll"), 370, 470);
		Assert.InRange(Count("BlueScroll"), 250, 350);
		Assert.InRange(Count("2x"), 90, 150);
		Assert.InRange(new[] { "Bomb", "GasTank", "Dynamite" }.Sum(Count), 540, 660);
		// The other four explosives never come up in this game.
		Assert.Equal(0, new[] { "Grenade", "Missile", "SharkRocket", "TNT" }.Sum(Count));
	}

	[Fact]
	public void PraiseComesOnlyAtItsCounts()
	{
		var player = Play.Game(0).player;
		for (int i = 0; i < 40; i++)
			player.addAttackCount();
		string[] praise = { "goodSound", "greatSound", "excellentSound", "fantasticSound", "applauseSound", "unbelievableSound", "applauseSound" };
		// Forty attacks in a row produce this exact sequence, with applause heard twice.
		Assert.Equal(praise, player.audio.played.Select(c => c.name));
		player.resetAttackCount();
		for (int i = 0; i < 5; i++)
			player.addAttackCount();
		// After a reset the count starts again, so the fifth attack brings the first praise once
		// more.
		Assert.Equal("goodSound", player.audio.played.Last().name);
	}
}
