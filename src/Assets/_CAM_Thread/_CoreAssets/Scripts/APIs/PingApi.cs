using UnityEngine;

// Asks the server for what it has queued for the player.
public class PingApi : BaseApi
{
	protected override string apiController { get { return "ping_api"; } }

	public void Ping()
	{
		Send(new ApiRequest("ping"));
	}
}
