/*
 * Sends one analytics event per log call as an HTTP GET request. The caller's type, function name,
 * label, an identifying string, optional text and number, and a seconds-since-1970 timestamp are
 * each URL-escaped and joined as key=value pairs into a query string. The request is started with
 * new WWW and never awaited or read, so log returns at once and reports nothing back.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class Analysis
{
	private static bool USE_ANALYSIS = true;
	
	public void log(Type _callClass, string _function, string _label, string uniqueString, string _opt_text = "", int _opt_value = 0)
	{
		// The static switch turns every call into a no-op when it is false.
		if (!USE_ANALYSIS) return;
		
		Hashtable hashtable = new Hashtable();
		hashtable.Clear();
		hashtable.Add("epocTime", WWW.EscapeURL(getEpochTime().ToString()));
		hashtable.Add("computerName", WWW.EscapeURL(uniqueString));
		hashtable.Add("callClass", WWW.EscapeURL(_callClass.ToString()));
		hashtable.Add("function", WWW.EscapeURL(_function));
		hashtable.Add("label", WWW.EscapeURL(_label));
		hashtable.Add("text", WWW.EscapeURL(_opt_text));
		hashtable.Add("value", WWW.EscapeURL(_opt_value.ToString()));

		System.Collections.ArrayList args = new System.Collections.ArrayList();
		// Hashtable enumeration order is unspecified, so the order of the parameters in the query
		// string is not fixed.
		foreach (string key in hashtable.Keys)
		{
			args.Add(key + "=" + hashtable[key]);
		}
	
		string formdata = System.String.Join("&", (string[])args.ToArray(typeof(string)) );
 		string url = "http://analytics.example/p9analytics.php?" + formdata;
		new WWW(url);
	}
	
	private long getEpochTime()
	{
		System.DateTime baseDate 	= System.Convert.ToDateTime("1/1/1970 0:00:00 AM");
		System.DateTime todaysDate 	= System.DateTime.UtcNow;
		System.TimeSpan diff = todaysDate.Subtract(baseDate);
		// Builds whole seconds from the span's parts: 1 day 2 h 3 min 4 s gives
		// ((1*24+2)*60+3)*60+4 = 93784, and any fraction of a second is dropped.
		long epocTime = diff.Days * 24 + diff.Hours;
		epocTime = (epocTime * 60) + diff.Minutes;
		epocTime = (epocTime * 60) + diff.Seconds;
		return epocTime;
	}
}
