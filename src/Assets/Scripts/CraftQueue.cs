using UnityEngine;

public class CraftQueue : MonoBehaviour
{
	public double currentTimeRemaining;
}
