// Stand-in for the analytics service the game reports to: a plain recorder of the events it is sent.
using System.Collections.Generic;
using UnityEngine;

public static class Analytics
{
	public static List<string> events = new List<string>();

	public static void LogEvent(string name, object value)
	{
		string recorded = value == null ? name : name + " " + value;
		events.Add(recorded);
		Debug.Log("Analytics: " + recorded);
	}
}
