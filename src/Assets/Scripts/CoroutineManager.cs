/*
 * Lets code outside MonoBehaviours start coroutines, creating a CoroutineManager object on the
 * first Spawn.
 */
using UnityEngine;
using System.Collections;

// Runs coroutines for classes that aren't MonoBehaviours.
public class CoroutineManager : MonoBehaviour
{
	static CoroutineManager _instance;

	public static Coroutine Spawn(IEnumerator routine)
	{
		// A destroyed host also compares equal to null here, so it is created again.
		if (_instance == null)
		{
			_instance = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
		}
		return _instance.StartCoroutine(routine);
	}
}
