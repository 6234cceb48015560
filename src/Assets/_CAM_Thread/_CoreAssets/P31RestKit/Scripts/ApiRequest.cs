/*
 * One API call: the action name and the form fields to post.
 */
using UnityEngine;

public class ApiRequest
{
	public string action;
	public WWWForm form = new WWWForm();

	public ApiRequest(string action)
	{
		this.action = action;
	}

	public void AddField(string name, string value)
	{
		form.AddField(name, value);
	}
}
