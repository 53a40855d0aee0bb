using System;

namespace Framework
{
	/// <summary>
	/// A failed asset bundle download (of the catalogue or of a file). errorCode tells what failed and
	/// shows in the low bits of the network error number; retry marks an error that is retried at
	/// once when its dialog closes.
	/// </summary>
	public class AssetBundleDownloadException : Exception
	{
		public enum ERRORCODE
		{
			/// <summary>The file could not be written to (or read from) the local store.</summary>
			FILEIO = 1,
			/// <summary>The file that came is not the revision the catalogue names (its hash differs).</summary>
			REVISION = 2,
			/// <summary>The server did not give the file: an error status (e.g. 404 not found), a short body, or a catalogue that is not JSON.</summary>
			READ = 3,
			/// <summary>The server did not answer in time.</summary>
			TIMEOUT = 4,
			/// <summary>The request failed otherwise (no connection).</summary>
			NETWORK = 5,
		}

		public ERRORCODE errorCode { get; private set; }

		public bool retry { get; set; }

		public AssetBundleDownloadException(ERRORCODE in_errorCode, string in_message, Exception in_inner = null)
			: base(in_message, in_inner)
		{
			errorCode = in_errorCode;
		}

		/// <summary>The exception for a request that did not succeed, by what went wrong (an exception or an error status).</summary>
		public static AssetBundleDownloadException FromRequest(string in_url, HTTP.Request in_request)
		{
			Exception error = in_request.exception;
			if (error is TimeoutException)
			{
				return new AssetBundleDownloadException(ERRORCODE.TIMEOUT, "Timed out: " + in_url, error);
			}
			if (error != null)
			{
				return new AssetBundleDownloadException(ERRORCODE.NETWORK, "Request failed: " + in_url, error);
			}
			return new AssetBundleDownloadException(ERRORCODE.READ, "HTTP " + in_request.response.status + ": " + in_url);
		}
	}
}
