using UnityEngine;

// Finds prefabs by their Resources path.
public class PrefabReference : MonoBehaviour
{
	// component T of the prefab at that path; null where there is none
	public static T GetReference<T>(string path) where T : class
	{
		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			return null;
		}
		return prefab.GetComponent<T>();
	}

	// a new instance of the prefab at that path, under parent
	public static T GetInstance<T>(string path, Transform parent) where T : Component
	{
		T reference = GetReference<T>(path);
		if (reference == null)
		{
			return null;
		}
		return Prefab.AddChild<T>(reference, parent);
	}
}
