/*
 * Counts API requests awaiting replies and records, on the realtime clock, when a request was last
 * sent and a reply last arrived, for client timeouts. Senders report through triggerApiRequestSent
 * and responses through triggerApiResponseReceived, which adjust the shared counter and notify
 * subscribers.
 */
using UnityEngine;
using JsonFx.Json;

public delegate void ApiRequestSentHandler(ApiRequest req);
public delegate void ApiResponseReceivedHandler(ApiResponse resp);

public class ApiManager
{
    public static event ApiRequestSentHandler OnApiRequestSent;
    public static event ApiResponseReceivedHandler OnApiResponseReceived;

    //Number of AP requests currently awaiting responses
    public static int NumPendingRequests = 0;
    
    // The time at which the last request was sent or received
    // Used in timeouts on the client
    public static double TimeOfLastServerReply;
    public static double TimeOfLastServerRequest;

    public static double TimeSinceLastServerReply {
        get { return Time.realtimeSinceStartup - TimeOfLastServerReply; }
    }

    public static double TimeSinceLastServerRequest {
        get { return Time.realtimeSinceStartup - TimeOfLastServerRequest; }
    }

    public static void triggerApiRequestSent(ApiRequest req)
    {
        NumPendingRequests++;
        TimeOfLastServerRequest = Time.realtimeSinceStartup;

        if (OnApiRequestSent != null)
            OnApiRequestSent(req);
    }

    public static void triggerApiResponseReceived(ApiResponse resp)
    {
        // Decremented even for null or timed-out responses, so the count balances only if each
        // sent request gets exactly one call here.
        NumPendingRequests--;
        
        if (OnApiResponseReceived != null)
            OnApiResponseReceived(resp);

        // A timeout is not a server reply, so TimeSinceLastServerReply keeps growing.
        if(resp != null && resp.error != ApiError.Timeout)
            TimeOfLastServerReply = Time.realtimeSinceStartup;
    }
}
