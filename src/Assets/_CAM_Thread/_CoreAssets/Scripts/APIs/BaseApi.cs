/*
 * Subclasses name a controller and call Send, which runs the request as a coroutine. The answer is
 * parsed into an ApiResponse and reported to ApiManager; any notifications are handed to
 * ServerNotification, and the response finally goes to callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Posts a request's fields to {apiUrl}/{apiController}/{action} and hands the answer to callback.
public abstract class BaseApi
{
	protected abstract string apiController { get; }

	public ApiResponseReceivedHandler callback;

	protected void Send(ApiRequest request)
	{
		CoroutineManager.Spawn(SendRequest(request));
	}

	IEnumerator SendRequest(ApiRequest request)
	{
		// Without an apiUrl config value, a local default address is used.
		string url = Config.instance.GetString("apiUrl", "http://127.0.0.1:8765/api") + "/" + apiController + "/" + request.action;

		// The sent event fires before the request and the received event after it, including when
		// the request fails.
		ApiManager.triggerApiRequestSent(request);
		WWW www = new WWW(url, request.form);
		yield return www;

		ApiResponse response = new ApiResponse();
		Dictionary<string, object> answer = JsonHelper.Deserialize(www.text) as Dictionary<string, object>;
		if (answer == null)
		{
			// Empty text counts as a timeout; any other text that isn't a JSON object counts as a
			// server error.
			response.error = string.IsNullOrEmpty(www.text) ? ApiError.Timeout : ApiError.ServerError;
			Debug.LogWarning("No answer from " + url + ": " + www.error);
		}
		else
		{
			// The success key must be present and true; data that isn't a string is serialized
			// back into JSON text.
			response.success = answer.ContainsKey("success") && (bool)answer["success"];
			response.error = response.success ? ApiError.None : ApiError.ServerError;
			object data = answer.ContainsKey("data") ? answer["data"] : null;
			response.dataString = data is string ? (string)data : JsonHelper.Serialize(data);
		}

		ApiManager.triggerApiResponseReceived(response);
		if (answer != null && answer.ContainsKey("notifications"))
		{
			// Notifications are handled before the callback runs, even when success is false.
			foreach (object notification in (List<object>)answer["notifications"])
			{
				ServerNotification.FromDictionary((Dictionary<string, object>)notification);
			}
		}
		// The callback runs on every outcome, so it has to check success itself.
		if (callback != null)
		{
			callback(response);
		}
	}
}
