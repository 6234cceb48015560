using UnityEngine;
using System.Collections;

// Runs for a time in game time; its event counts the runs that have elapsed.
public class ResourceGenerator
{
	public GeneratorEvent generatorEvent = new GeneratorEvent();
	public double timeRemaining;

	public void Run(double duration)
	{
		generatorEvent.elapsedCount = 0;
		timeRemaining = duration;
		CoroutineManager.Spawn(Tick());
	}

	IEnumerator Tick()
	{
		while (timeRemaining > 0)
		{
			yield return null;
			timeRemaining -= Time.deltaTime;
		}
		generatorEvent.elapsedCount++;
	}

	public void Finish()
	{
		timeRemaining = 0;
	}
}
