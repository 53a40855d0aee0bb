// Stand-in for Branch (the Branch Metrics SDK for Unity): no session and no links. Every call answers
// its callback at once with an error, and there are no referring parameters.
using System.Collections.Generic;

public static class Branch
{
	public delegate void BranchCallbackWithParams(Dictionary<string, object> parameters, string error);
	public delegate void BranchCallbackWithUrl(string url, string error);

	private const string NotAvailable = "Branch is not available";

	public static void setDebug()
	{
	}

	public static void initSession(BranchCallbackWithParams callback)
	{
		callback(null, NotAvailable);
	}

	public static Dictionary<string, object> getLatestReferringParams()
	{
		return new Dictionary<string, object>();
	}

	public static void getReferralURL(Dictionary<string, object> parameters, string channel, BranchCallbackWithUrl callback)
	{
		callback(null, NotAvailable);
	}

	public static void getShortURL(Dictionary<string, object> parameters, string channel, string feature, BranchCallbackWithUrl callback)
	{
		callback(null, NotAvailable);
	}
}
