/*
 * Asks the server for the map's enemies when the dialog starts, and once the answer arrives adds
 * one button per listed enemy to the grid, labelled with its nickname and level.
 */
using UnityEngine;
using System.Collections.Generic;

// The map: a random battle for gold, and the enemies that the server lists.
public class MapDialog : UIDialog
{
	public MapEnemyButtonUI enemyButtonPrefab;
	public Transform enemyGrid;

	void Start()
	{
		EnemyApi api = new EnemyApi();
		api.callback = OnEnemiesLoaded;
		api.GetMapEnemies();
	}

	void OnEnemiesLoaded(ApiResponse response)
	{
		// The dialog may be gone by the time the answer comes; Unity's == reports a destroyed
		// object as null, so no buttons are added then.
		if (!response.success || this == null)
		{
			return;
		}
		foreach (object userObj in (List<object>)JsonHelper.Deserialize(response.dataString))
		{
			Dictionary<string, object> user = (Dictionary<string, object>)userObj;
			MapEnemyButtonUI button = Prefab.AddChild<MapEnemyButtonUI>(enemyButtonPrefab, enemyGrid);
			button.enemyUser = UserDataFactory.FromDictionary(user);
			button.name = button.enemyUser.uid;
			// " War!" is added whenever the entry has a war key, whatever its value.
			button.label.text = button.enemyUser.nickname + " (level " + button.enemyUser.level + ")" + (user.ContainsKey("war") ? " War!" : string.Empty);
		}
	}
}
