using UnityEngine;

public class ConfigApi : BaseApi
{
    
    protected override string apiController { get { return "config_api"; }}

    public void GetConfig()
    {
        ApiRequest request = new ApiRequest("getConfig");
        // Sends the stored configVersion setting as the request's version field, with "1.0" passed
        // as the fallback value.
        request.AddField("version", Config.instance.GetString("configVersion", "1.0"));
        Send(request);
    }
}
