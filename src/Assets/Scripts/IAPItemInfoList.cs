/*
 * Holds the descriptions of the store items in an array.
 */
using UnityEngine;

public class IAPItemInfoList : MonoBehaviour
{
	public IAPItemInfo[] iaps = new IAPItemInfo[0];
}
