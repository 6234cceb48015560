/*
 * Holds an array of units and has no behaviour of its own.
 */
using UnityEngine;

public class UnitList : MonoBehaviour
{
	public RtsUnit[] unitList = new RtsUnit[0];
}
