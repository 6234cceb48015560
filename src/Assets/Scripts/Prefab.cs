/*
 * Helpers that instantiate a prefab under a parent while keeping the prefab's name, create named
 * objects and components under a parent, and destroy objects while accepting null.
 */
using UnityEngine;

public static class Prefab
{
	public static T AddChild<T>(T prefab, Transform parent) where T : Component
	{
		T instance = (T)Object.Instantiate(prefab);
		// Instantiate adds "(Clone)" to the copy's name; resetting the name keeps lookups by name
		// working.
		instance.name = prefab.name;
		instance.transform.parent = parent;
		return instance;
	}

	public static void Destroy(GameObject gameObject)
	{
		if (gameObject != null)
		{
			Object.Destroy(gameObject);
		}
	}

	public static GameObject NewGameObject(string name, Transform parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject;
	}

	public static T NewComponent<T>(string name, Transform parent) where T : Component
	{
		return NewGameObject(name, parent).AddComponent<T>();
	}
}
