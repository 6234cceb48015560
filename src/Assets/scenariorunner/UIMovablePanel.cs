using UnityEngine;

// A panel of its own, such as a scenario: one is shown at a time.
public class UIMovablePanel : MonoBehaviour
{
	public void ForceHideAllPanels()
	{
		foreach (UIMovablePanel panel in FindObjectsOfType(typeof(UIMovablePanel)))
		{
			if (panel != this)
			{
				panel.gameObject.active = false;
			}
		}
	}

	public void Show()
	{
		gameObject.active = true;
		Scenario scenario = GetComponent<Scenario>();
		if (scenario != null)
		{
			Scenario.activeScenario = scenario;
		}
	}
}
