// Stand-in for Branch (the Branch Metrics SDK for Unity) without its link service: a link carries its parameters
// in its own query, and a session's referring parameters are those of the link that opened the app (OpenedFrom,
// which a host sets as the phone would hand the link over; none when it was started from its icon). Nothing is sent.
using System;
using System.Collections.Generic;
using System.Globalization;

public static class Branch
{
	public delegate void BranchCallbackWithParams(Dictionary<string, object> parameters, string error);
	public delegate void BranchCallbackWithUrl(string url, string error);

	private const string LinkBase = "https://link.standin.invalid/";

	/// <summary>The link that opened the app, or null.</summary>
	public static string OpenedFrom;

	public static void setDebug()
	{
	}

	public static void initSession(BranchCallbackWithParams callback)
	{
		callback(getLatestReferringParams(), null);
	}

	public static Dictionary<string, object> getLatestReferringParams()
	{
		var parameters = new Dictionary<string, object>();
		int query = OpenedFrom != null && OpenedFrom.StartsWith(LinkBase, StringComparison.Ordinal) ? OpenedFrom.IndexOf('?') : -1;
		if (query >= 0)
		{
			foreach (string pair in OpenedFrom.Substring(query + 1).Split('&'))
			{
				int equals = pair.IndexOf('=');
				if (equals > 0)
				{
					parameters[Uri.UnescapeDataString(pair.Substring(0, equals))] = Uri.UnescapeDataString(pair.Substring(equals + 1));
				}
			}
		}
		return parameters;
	}

	public static void getReferralURL(Dictionary<string, object> parameters, string channel, BranchCallbackWithUrl callback)
	{
		callback(Link(parameters, channel, null), null);
	}

	public static void getShortURL(Dictionary<string, object> parameters, string channel, string feature, BranchCallbackWithUrl callback)
	{
		callback(Link(parameters, channel, feature), null);
	}

	private static string Link(Dictionary<string, object> parameters, string channel, string feature)
	{
		var query = new List<string>();
		foreach (KeyValuePair<string, object> p in parameters)
		{
			query.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		query.Add("~channel=" + Uri.EscapeDataString(channel));
		if (feature != null)
		{
			query.Add("~feature=" + Uri.EscapeDataString(feature));
		}
		return LinkBase + "?" + string.Join("&", query);
	}
}
