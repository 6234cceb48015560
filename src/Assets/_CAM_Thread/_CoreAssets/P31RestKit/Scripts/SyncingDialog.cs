/*
 * A syncing indicator that starts hidden, shows when a request is sent and hides once no request
 * is pending; the static Hide acts on the last instance awakened.
 */
using UnityEngine;

// Shows while requests to the server are pending.
public class SyncingDialog : MonoBehaviour
{
	static SyncingDialog _instance;

	void Awake()
	{
		_instance = this;
		ApiManager.OnApiRequestSent += OnApiRequestSent;
		ApiManager.OnApiResponseReceived += OnApiResponseReceived;
		Rendering.Hide(transform);
	}

	void OnDestroy()
	{
		// Unsubscribing stops the static events calling this object after it is destroyed.
		ApiManager.OnApiRequestSent -= OnApiRequestSent;
		ApiManager.OnApiResponseReceived -= OnApiResponseReceived;
	}

	void OnApiRequestSent(ApiRequest request)
	{
		Rendering.Show(transform);
	}

	void OnApiResponseReceived(ApiResponse response)
	{
		// A response with other requests still pending leaves it shown.
		if (ApiManager.NumPendingRequests <= 0)
		{
			Hide();
		}
	}

	public static void Hide()
	{
		if (_instance != null)
		{
			Rendering.Hide(_instance.transform);
		}
	}

	// tells the player that the server could not be reached
	public static void OnSyncError(object error)
	{
		Hide();
		UIDialogManager.instance.ShowAlert("Connection Error", "The server could not be reached. Please try again later.");
	}
}
