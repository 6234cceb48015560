// Stand-in for the device's push notification registration: records the request and, as a player who
// agrees would, answers with a token.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PushService
{
	public static List<string> registrations = new List<string>();

	public static void Register(Action<string> onToken)
	{
		string token = "push-token-" + (registrations.Count + 1);
		registrations.Add(token);
		Debug.Log("Push registration: " + token);
		onToken(token);
	}
}
