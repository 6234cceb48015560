/*
 * Shows an alert right away, using the "title" and "body" keys from the JSON text of data; a
 * missing key throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextAlertNotification : ServerNotification {

    public const string NOTIF_TYPE = "alert";

    public TextAlertNotification(object obj) : base() {
        type = TextAlertNotification.NOTIF_TYPE;
        data = obj;
        isPersistent = false;

        Dictionary<string, object> dict = JsonHelper.Deserialize<Dictionary<string, object>>(data.ToString());

        string title = dict["title"].ToString();
        string body = dict["body"].ToString();

        UIDialogManager.instance.ShowAlert(title, body);
    }

}
