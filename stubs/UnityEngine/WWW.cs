// Stand-in for the Unity engine: WWW, which records each request and sends nothing. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		// The URLs asked for, oldest first, for the host and the tests.
		public static List<string> requests = new List<string>();

		public WWW(string url)
		{
			requests.Add(url);
		}

		// Percent-encodes everything but letters, digits and - _ . ~
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
