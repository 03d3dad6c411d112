// Stand-in for the Unity engine (UnityEngine): values, random numbers, stored preferences, sound
// and animation players, the movie player and level loading. No sound or video device: the players
// record what they were asked to play, for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public enum WrapMode { Once, Loop }

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public class HideInInspector : Attribute { }

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	/// <summary>Kept in memory, and in a plain file of key=value lines once the host names one.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static string path
		{
			set
			{
				file = value;
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>Every clip started, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
			played.Add(clip);
		}

		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	/// <summary>Plays one clip once, sending its events to the object's scripts as playback passes them.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool isPlaying { get; private set; }
		float playTime;

		public void Play()
		{
			isPlaying = true;
			playTime = 0;
		}

		void Start()
		{
			if (playAutomatically)
				Play();
		}

		void Update()
		{
			if (!isPlaying)
				return;
			float from = playTime;
			playTime += Time.deltaTime;
			isPlaying = playTime < clip.length;
			foreach (var e in clip.events)
				if (e.time >= from && (e.time < playTime || !isPlaying))
					SendMessage(e.functionName);
		}
	}

	public static class Handheld
	{
		/// <summary>The last movie asked for; no video device plays it.</summary>
		public static string movie;

		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => movie = path;
	}

	public static class Application
	{
		/// <summary>The level last asked for, for the host to load.</summary>
		public static string levelToLoad;

		public static void LoadLevel(string name) => levelToLoad = name;
	}
}
