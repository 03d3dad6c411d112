using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scenes from clean preferences and drives the stand-in frame loop.</summary>
static class Play
{
	public static void Fresh()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
	}

	/// <summary>A game scene after its first frame; items and giants spawn only when asked for.</summary>
	public static Scenes.Game Game(int mode, bool items = false, bool giants = false)
	{
		Fresh();
		var game = Scenes.BuildGame(mode);
		game.spawn.enabled = items;
		game.giants.enabled = giants;
		Engine.Step(0);
		return game;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(1 / 60f);
	}

	public static void Seconds(float seconds) => Frames((int)Math.Round(seconds * 60));

	public static void Key(KeyCode key)
	{
		Input.keysDown.Add(key);
		Frames(1);
	}

	/// <summary>A press on one frame and a release on the next, then one frame for the pollers.</summary>
	public static void Click(Button button)
	{
		Input.mouseDownOn = button.gameObject;
		Frames(1);
		Input.mouseButtonUp = true;
		Frames(2);
	}

	/// <summary>A copy of the scene's item prefab with that key, placed at x and moving at vx.</summary>
	public static Item Drop(string key, float x, float vx = 0)
	{
		GameObject prefab = null;
		foreach (var name in new[] { "Explosive", "Batch1", "Batch2", "Batch3", "Batch4", "Batch5", "Special" })
		{
			var array = GameObject.Find("Array" + name).GetComponent("ItemArray_" + name);
			prefab = prefab ?? array.GetType().GetFields().Select(f => f.GetValue(array)).OfType<GameObject>().FirstOrDefault(p => p.name == key);
		}
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity);
		go.rigidbody.velocity = new Vector3(vx, 0, 0);
		var item = (Item)go.GetComponent("Item");
		item.side = x < 0 ? 0 : 1;
		return item;
	}

	public static string Pose(Scenes.Game game) => game.poses.First(p => p.enabled).gameObject.name;

	public static Item[] Items() => GameObject.FindGameObjectsWithTag("New Item").Select(o => (Item)o.GetComponent("Item")).ToArray();
}
