// Stand-in for Unity's WWW and WWWForm: the HTTP request is made at once (with a time-out), so it is
// done by the next frame and runs repeat.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

	}

	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url;
		public string text = "";
		public string error;
		public bool isDone;

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			isDone = true;
		}
	}
}
