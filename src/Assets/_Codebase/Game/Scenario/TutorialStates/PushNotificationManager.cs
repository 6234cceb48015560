using UnityEngine;
using System;

// Registers the device for push notifications; the token is kept as the local user's pnToken.
public class PushNotificationManager
{
	static PushNotificationManager _instance;

	public event Action OnPushRegistrationComplete;

	public static PushNotificationManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PushNotificationManager();
			}
			return _instance;
		}
	}

	public void DoRegistration()
	{
		PushService.Register(OnToken);
	}

	void OnToken(string token)
	{
		UserDataManager.instance.localUser.pnToken = token;
		UserDataManager.instance.Save();
		if (OnPushRegistrationComplete != null)
		{
			OnPushRegistrationComplete();
		}
	}
}
