using UnityEngine;

public static class TransformExtensions
{
	public static void DestroyChildrenImmediate(this Transform transform)
	{
		foreach (Transform child in transform)
		{
			Object.DestroyImmediate(child.gameObject);
		}
	}
}
