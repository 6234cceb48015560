using UnityEngine;

// Asks the server for enemies' bases.
public class EnemyApi : BaseApi
{
	protected override string apiController { get { return "enemy_api"; } }

	// a random enemy when uid is empty
	public void GetEnemy(string uid)
	{
		ApiRequest request = new ApiRequest("getEnemy");
		request.AddField("uid", uid);
		request.AddField("level", PrefabReference.GetReference<Resource>("Resource/Level").availableCount.ToString());
		Send(request);
	}

	public void GetMapEnemies()
	{
		ApiRequest request = new ApiRequest("getMapEnemies");
		request.AddField("level", PrefabReference.GetReference<Resource>("Resource/Level").availableCount.ToString());
		Send(request);
	}
}
