/*
 * Holds a unit id, a fixed-update counter and a triggered flag.
 */
using UnityEngine;

public class RallyPoint
{
	public int unitId;

	public int fixedUpdateCount;

	public bool isTriggered;
}
