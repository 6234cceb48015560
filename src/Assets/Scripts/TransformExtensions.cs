/*
 * Destroys a transform's children at once, within the call.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
	public static void DestroyChildrenImmediate(this Transform transform)
	{
		// Children are gathered first, so destroying them doesn't change the transform being
		// enumerated.
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			children.Add(child);
		}
		foreach (Transform child in children)
		{
			Object.DestroyImmediate(child.gameObject);
		}
	}
}
