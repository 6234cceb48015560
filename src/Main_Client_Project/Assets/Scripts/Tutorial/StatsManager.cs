// Reports the player's progress through the tutorial to the analytics service.
public static class StatsManager
{
	/// <summary>
	/// Each method logs one fixed event name through Analytics.LogEvent with a single value. The
	/// four methods that take elapsedTime pass it as that value.
	/// </summary>
	public static void OnTutorialDeployedFirstTroop(float elapsedTime)
	{
		Analytics.LogEvent("TutorialDeployedFirstTroop", elapsedTime);
	}

	public static void OnTutorialDeployedAllTroops(float elapsedTime)
	{
		Analytics.LogEvent("TutorialDeployedAllTroops", elapsedTime);
	}

	public static void OnTutorialSetRallyPoint(float elapsedTime)
	{
		Analytics.LogEvent("TutorialSetRallyPoint", elapsedTime);
	}

	/// <summary>
	/// Methods without a parameter send null as the value.
	/// </summary>
	public static void OnTutorialFinishedAttackBack()
	{
		Analytics.LogEvent("TutorialFinishedAttackBack", null);
	}

	public static void OnTutorialUpgradedFootmen()
	{
		Analytics.LogEvent("TutorialUpgradedFootmen", null);
	}

	public static void OnTutorialUpgradedFarm()
	{
		Analytics.LogEvent("TutorialUpgradedFarm", null);
	}

	public static void OnTutorialTrainedUpgradedFootmen()
	{
		Analytics.LogEvent("TutorialTrainedUpgradedFootmen", null);
	}

	public static void OnTutorialMapPlayerClick()
	{
		Analytics.LogEvent("TutorialMapPlayerClick", null);
	}

	public static void OnTutorialStartPlayerAttack()
	{
		Analytics.LogEvent("TutorialStartPlayerAttack", null);
	}

	/// <summary>
	/// The value is the agreed flag, sent as a boolean.
	/// </summary>
	public static void OnTutorialPushNotifPrompt(bool agreed)
	{
		Analytics.LogEvent("TutorialPushNotifPrompt", agreed);
	}

	public static void OnTutorialNicknamePrompt()
	{
		Analytics.LogEvent("TutorialNicknamePrompt", null);
	}

	/// <summary>
	/// The value is elapsedTime as the caller passes it; the span it covers is decided by the
	/// caller.
	/// </summary>
	public static void OnTutorialFinished(float elapsedTime)
	{
		Analytics.LogEvent("TutorialFinished", elapsedTime);
	}
}
