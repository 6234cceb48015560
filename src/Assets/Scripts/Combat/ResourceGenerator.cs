using UnityEngine;
using System.Collections;

// Runs for a time in game time; its event counts the runs that have elapsed.
public class ResourceGenerator
{
	public GeneratorEvent generatorEvent = new GeneratorEvent();
	public double timeRemaining;

	bool _isTicking;

	/// <summary>
	/// A new Run resets the countdown and the count, and it never starts a second coroutine.
	/// </summary>
	public void Run(double duration)
	{
		generatorEvent.elapsedCount = 0;
		timeRemaining = duration;
		if (!_isTicking)
		{
			_isTicking = true;
			CoroutineManager.Spawn(Tick());
		}
	}

	IEnumerator Tick()
	{
		while (timeRemaining > 0)
		{
			yield return null;
			timeRemaining -= Time.deltaTime;
		}
		_isTicking = false;
		// Counted once, when the time runs out. Finish makes this happen on the next frame.
		generatorEvent.elapsedCount++;
	}

	public void Finish()
	{
		timeRemaining = 0;
	}
}
