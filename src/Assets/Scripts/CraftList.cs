/*
 * Holds a group of crafts, such as a craft's upgrades.
 */
using UnityEngine;

public class CraftList : MonoBehaviour
{
	public Craft[] crafts = new Craft[0];
}
