using UnityEngine;

// An enemy on the map; clicking it attacks that enemy.
public class MapEnemyButtonUI : MonoBehaviour
{
	public UILabel label;

	[HideInInspector]
	public UserData enemyUser;

	void OnClick()
	{
		UIDialog window = NGUITools.FindInParents<UIDialog>(gameObject);
		if (window != null)
		{
			window.Close();
		}

		ScenarioFactory.CreateScenario(new ScenarioInitOptions() { type = ScenarioType.SpecificEnemyBase, ownerId = enemyUser.uid, showImmediately = true });
	}
}
