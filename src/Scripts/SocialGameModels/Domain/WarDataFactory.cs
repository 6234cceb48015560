/*
 * Builds a WarData from a dictionary of loosely typed values, reading each field by the key names
 * in Properties. The goal type text becomes an enum value, and counts arrive as doubles and are
 * truncated to int.
 */
using UnityEngine;
using System.Collections.Generic;

public static class WarDataFactory
{
    public struct Properties
    {
        public static string goalType = "goalType";
        public static string goalCount = "goalCount";
        public static string uid1Count = "uid1Count";
        public static string uid2Count = "uid2Count";
        public static string uid1 = "uid1";
        public static string uid2 = "uid2";
    }

    public static WarData FromDictionary(Dictionary<string,object> dict)
    {
        WarData warData = new WarData ();
        // A missing key throws KeyNotFoundException, and a goal type string other than the three
        // matched below leaves goalType unset here.
        string goalTypeString = (string)dict[Properties.goalType];

        if (goalTypeString == "Towers") {
            warData.goalType = WarGoalType.Towers;
        }
        else if (goalTypeString == "Castle") {
            warData.goalType = WarGoalType.Castle;
        }
        else if (goalTypeString == "Metal") {
            warData.goalType = WarGoalType.Metal;
        }

        // Each count must be a boxed double, so 3.0 becomes 3; a boxed int would throw
        // InvalidCastException.
        warData.goalCount = (int)(double)dict[Properties.goalCount];
        warData.uid1Count = (int)(double)dict[Properties.uid1Count];
        warData.uid2Count = (int)(double)dict[Properties.uid2Count];
        warData.uid1 = (string)dict[Properties.uid1];
        warData.uid2 = (string)dict[Properties.uid2];

        return warData;
    }
}
