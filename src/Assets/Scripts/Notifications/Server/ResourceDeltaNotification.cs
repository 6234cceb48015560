/*
 * Handles a non-persistent server message whose data is a "path:amount" string. The constructor
 * parses it, looks up the matching Resource, plays a sound, shows an alert and adds the amount to
 * that resource's count. If parsing or the lookup fails, it logs a warning and returns with no
 * sound, alert or change.
 */
using UnityEngine;

public class ResourceDeltaNotification : ServerNotification {

    public const string NOTIF_TYPE = "resourcedelta";

    public double delta;
    public Resource resource;
    public string resourceReferencePath = string.Empty;

	public ResourceDeltaNotification(object obj) : base() {
        type = ResourceDeltaNotification.NOTIF_TYPE;
        data = obj;
        isPersistent = false;

        if(!_parseResourceInfo()) {
            Debug.LogWarning("Error parsing resource delta info for notif: " + data);
            return;
        }

        AudioHelper.Play("got_resources");

        UIDialogManager.instance.ShowAlert("Got Resources!", "You just received " +
                                            resource.getDisplayValue(delta) + " " + resource.GetResourceNameAuto(delta) + "!");

        resource.availableCount += delta;
    }

    protected bool _parseResourceInfo() {
        if(!(data is string)) { return false; }
        string dataStr = (string)data;
        if(dataStr.IndexOf(':') < 0) { return false; }

        // split resource reference path and amount
        string[] pathAndAmount = dataStr.Split(new char[] { ':' }, 2);
        if(pathAndAmount.Length != 2) { return false; }

        resourceReferencePath = pathAndAmount[0];
        // InvariantCulture makes "12.5" parse as 12.5 whatever the device locale is.
        if(!double.TryParse(pathAndAmount[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out delta)) { return false; }

        // get reference to the resource
        resource = PrefabReference.GetReference<Resource>("Resource/" + resourceReferencePath);
        if(resource == null) { return false; }

        // all looks good
        return true;
    }

}
