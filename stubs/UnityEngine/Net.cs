// Stand-in for the Unity engine: WWW and WWWForm, real HTTP done synchronously with HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		byte[] bytes = new byte[0];
		public string error { get; }
		public string text => Encoding.UTF8.GetString(bytes);

		public WWW(string url) : this(url, null) { }
		/// <summary>
		/// Downloads fully inside the constructor, blocking the caller; Unity's WWW returns at once
		/// and fetches in the background.
		/// </summary>
		public WWW(string url, WWWForm form)
		{
			try
			{
				using HttpResponseMessage res = (form == null ? client.GetAsync(url)
					: client.PostAsync(url, new FormUrlEncodedContent(form.fields))).GetAwaiter().GetResult();
				bytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s)
		{
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')) sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
