using UnityEngine;
using System.Collections;

// Shows messages one under another; each is gone after displayTime.
public class MessageQueue : MonoBehaviour
{
	public float displayTime = 3f;

	public void AddString(string message)
	{
		UILabel label = Prefab.NewComponent<UILabel>("Message", transform);
		label.text = message;
		StartCoroutine(RemoveLater(label.gameObject));
	}

	IEnumerator RemoveLater(GameObject message)
	{
		yield return new WaitForSeconds(displayTime);
		Prefab.Destroy(message);
	}
}
