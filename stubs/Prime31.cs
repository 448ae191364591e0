// Stand-in for the Prime31 Facebook plug-in (a sign-in service, not rebuilt): there is no session
// at first; a login opens one at once and raises sessionOpenedEvent. A graph request GETs the path
// from Facebook.graphUrl, a setting (FACEBOOK_GRAPH_URL; this machine by default), and hands the
// decoded JSON object, as a Hashtable, to the callback.
using System;
using System.Collections;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET }

	public static class FacebookAndroid
	{
		static bool session;
		public static void init() { }
		public static bool isSessionValid() => session;
		public static void loginWithReadPermissions(string[] permissions)
		{
			session = true;
			FacebookManager.OpenSession();
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		internal static void OpenSession() => sessionOpenedEvent?.Invoke();
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		public static string graphUrl = Environment.GetEnvironmentVariable("FACEBOOK_GRAPH_URL") ?? "http://localhost:8765/";
		static readonly HttpClient client = new HttpClient();

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<object> completionHandler)
		{
			try
			{
				string json = client.GetStringAsync(graphUrl + graphPath).Result;
				completionHandler(Decode(JsonDocument.Parse(json).RootElement));
			}
			catch (AggregateException e) { Debug.LogError("graphRequest " + graphPath + ": " + e.InnerException.Message); }
		}

		static object Decode(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
					return table;
				case JsonValueKind.Array:
					var list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Decode(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
