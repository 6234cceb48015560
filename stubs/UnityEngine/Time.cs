// Stand-in for Unity's clock, Debug log, and coroutine yields: game time is simulated, 1/30 s a frame.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static int frame;

		public static float deltaTime
		{
			// Fixed, unlike Unity's measured last-frame time.
			get { return 1f / 30f; }
		}

		public static float realtimeSinceStartup
		{
			// Returns simulated game time, unlike Unity, which gives real elapsed time.
			get { return (float)now; }
		}

	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal System.Collections.IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal double until;
		internal int steppedFrame;
		internal bool done;
	}
}
