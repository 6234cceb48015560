// Stand-in for NGUI's grid: lays its children out in a column, in order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 50;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			child.localPosition = new Vector3(0, -cellHeight * i++, 0);
		}
	}
}
