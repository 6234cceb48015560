using UnityEngine;

// An arrow pointing at what the player should do next.
public class TutorialArrow : MonoBehaviour
{
	public void MoveToGridPosition(float x, float y)
	{
		transform.localPosition = new Vector3(x * 36, y * 36, 0);
	}
}
