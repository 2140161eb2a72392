// Stand-in for the Unity engine, not the engine itself: the values, components and services that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new (0, 0, 1);
		public static Vector3 back => new (0, 0, -1);
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 down => new (0, -1, 0);
		public static Vector3 left => new (-1, 0, 0);
		public static Vector3 right => new (1, 0, 0);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object other) => other is Vector3 v && this == v;
		/// <summary>
		/// Every vector hashes to 0 here, unlike Unity, where the hash depends on the components.
		/// </summary>
		public override int GetHashCode () => 0;
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var distance = (target - current).magnitude;
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	// the scripts only copy rotations from one transform to another
	public struct Quaternion
	{
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color red => new (1, 0, 0, 1);
		public static Color green => new (0, 1, 0, 1);
		public static Color yellow => new (1, 1, 0, 1);
		public static Color white => new (1, 1, 1, 1);

		public override string ToString () => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public record struct Color32 (byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color (Color32 c) => new (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class Camera : Component
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioSource : Component
	{
		public void Play () => Console.WriteLine ("sound " + name + (AudioListener.pause ? " muted" : " plays"));

		public void Stop () => Console.WriteLine ("sound " + name + " stops");
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public static class Application
	{
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);

		/// <summary>
		/// This only sets the flag that ends the host's loop, whereas Unity closes the running
		/// player.
		/// </summary>
		public static void Quit () => Engine.quit = true;
	}

	/// <summary>
	/// DeleteAll has an empty body here, unlike Unity, which removes every saved key.
	/// </summary>
	public static class PlayerPrefs
	{
		// the game saves no preferences, so there is nothing to delete
		public static void DeleteAll ()
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);

		public static void LogError (object message) => Console.WriteLine ("error: " + message);
	}
}
