/*
 * Holds tunable settings for stealing, starting expansion, server pings, name changes, upgrade
 * links and review prompts. One shared component reads them through a static instance that is
 * looked up by name and then cached.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{
	public double stolenPctGold = 0.80;
	public double stolenPctWood = 0.80;
	public double stolenPctMetal = 0.50;

	public double maxPercentOfStolenMetal = 1;
	public double maxPercentOfStolenWood = 1;
	public double maxPercentOfStolenGold = 0.50;

	public float storedGoldStealPercent = 0.20f;
	public float storedWoodStealPercent = 0.20f;
	public float storedMetalStealPercent = 0.10f;

	public float initialExpansionLeft = -3.0f;
	public float initialExpansionRight = 3.0f;
	public float initialExpansionTop = -3.0f;
	public float initialExpansionBottom = 3.0f;
	
	//defines how often the app should ping the server in seconds
	public int serverPingTime = 15;

	public int changeNameRubyCost = 5;

	public string iosUpgradeUrl;
	public string androidUpgradeUrl;
	public bool useMobileAppTrackingAndroid = false;

	public int reviewDisplayRubyCount = 50;
	public int reviewRewardRubyCount = 20;
	public int reviewMinDelayAfterMaybe = 36; // hours

	public string iosReviewUrl;
	public string androidReviewUrl;
	
	#region reference management
	private static GameConstants _instance = null;
	public static GameConstants instance
	{
		get
		{
			// The first access loads and caches the reference. Unity's equality check also treats
			// a destroyed object as null, so a destroyed instance is looked up again.
			if(_instance == null)
			{
				_instance = PrefabReference.GetReference<GameConstants>("GameConstants");
			}
			
			return _instance;
		}
	}
	#endregion
}
