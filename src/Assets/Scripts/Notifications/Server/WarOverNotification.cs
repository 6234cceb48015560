/*
 * Handles a non-persistent "warover" message whose data dictionary holds enemyName, a numeric
 * didWin flag and an optional metalReward. On a win it shows the WarWonDialog with the victory
 * text filled in and credits the metal reward when the dialog closes. On a loss it shows a plain
 * alert instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarOverNotification : ServerNotification {

    public const string NOTIF_TYPE = "warover";

    public WarOverNotification(object obj) : base() {
        type = WarOverNotification.NOTIF_TYPE;
        data = obj;
        isPersistent = false;

        if(didWin) {

            UIDialog dialog = UIDialogManager.instance.ShowDialog("WarWonDialog", ShowDialogMode.QueueIfDialogOpen);
            // The reward is added only when the dialog closes, so the Metal resource does not
            // change until the player dismisses it, and it goes through availableCountCapped.
            dialog.OnDialogClose += delegate(UIDialog d) {
                // apply metal reward
                if(metalReward > 0) {
                    PrefabReference.GetReference<Resource>("Resource/Metal").availableCountCapped += metalReward;
                }
            };

            WarWonDialog warWonDialog = dialog.GetComponent<WarWonDialog>();
            warWonDialog.victoryText.text =
                "You defeated " + enemyName + " and won " + metalReward.ToString() +
                " metal!\n" +
                "The spoils of victory are sweet.";
            warWonDialog.spoilsAmount.text = metalReward.ToString();
            
        } else {

            string title = "War Lost!";
            string body = "You lost the war with " + enemyName + ".\nThe shame you feel is immense.";
            UIDialogManager.instance.ShowAlert(title, body);

        }

    }

    public Dictionary<string, object> dataDictionary { get { return (Dictionary<string, object>)data; } }
    public string enemyName { get { return dataDictionary["enemyName"].ToString(); } }
    /// <summary>
    /// Numbers in the dictionary are stored as doubles: 1.0 counts as a win, while 0 or any
    /// negative value counts as a loss.
    /// </summary>
    public bool didWin { get { return ((double)dataDictionary["didWin"]) > 0; } }
    /// <summary>
    /// The int cast drops the fraction, so 12.9 becomes 12; the reward is 0 on a loss or when the
    /// key is absent.
    /// </summary>
    public int metalReward { get { return ((didWin && dataDictionary.ContainsKey("metalReward")) ? (int)((double)dataDictionary["metalReward"]) : 0); } }

}
