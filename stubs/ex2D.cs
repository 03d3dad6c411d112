// Stand-in for the ex2D sprite plug-in (a renderer): plain sprites, sprite fonts and sprite
// animations with no drawing. Animation frames advance with game time.
using System.Collections.Generic;
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector2 scale = new Vector2(1, 1);
	public Vector2 offset;
	public float height;
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
}

public class exSpriteAnimClip : Object
{
	public class FrameInfo { }

	public List<FrameInfo> frameInfos = new List<FrameInfo>();
	public float frameRate = 15;
	public WrapMode wrapMode = WrapMode.Once;
}

public class exSpriteAnimState
{
	public string name;
	public exSpriteAnimClip clip;
}

public class exSpriteAnimation : MonoBehaviour
{
	public exSpriteAnimClip defaultAnimation;
	exSpriteAnimClip clip;
	List<exSpriteAnimState> states = new List<exSpriteAnimState>();
	float startTime;

	public void AddAnimation(string name, exSpriteAnimClip clip) => states.Add(new exSpriteAnimState { name = name, clip = clip });
	public exSpriteAnimState GetAnimation(string name) => states.Find(s => s.name == name);
	public void Play(string name) => SetFrame(name, 0);
	public void PlayDefault() => Play(defaultAnimation, 0);
	public void SetFrame(string name, int index) => Play(GetAnimation(name).clip, index);
	public void Stop() => clip = null;

	/// <summary>The clip now playing, or null.</summary>
	public exSpriteAnimClip playing => GetCurFrameIndex() < 0 ? null : clip;

	void Play(exSpriteAnimClip clip, int frame)
	{
		this.clip = clip;
		startTime = Time.time - frame / clip.frameRate;
	}

	/// <summary>-1 while nothing plays; a once clip stops after its last frame has shown for one frame's time.</summary>
	public int GetCurFrameIndex()
	{
		if (clip == null)
			return -1;
		int index = (int)((Time.time - startTime) * clip.frameRate);
		if (index < clip.frameInfos.Count)
			return index;
		if (clip.wrapMode == WrapMode.Loop)
			return index % clip.frameInfos.Count;
		clip = null;
		return -1;
	}
}
