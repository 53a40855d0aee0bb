// The reply codes of the server stand-in. The game's code names some (ServerWebAccessManager,
// InAppPurchaseControlTelrorex, HomeMailBox, SNManager); the others are this stand-in's own, for
// failures the game only shows as an error (the reply's res_msg).
using System;

namespace Telrorex.ServerStandIn
{
	public static class ResCode
	{
		public const int OK = 0;

		// Named by the game.
		/// <summary>Fatal (ServerWebAccessManager: -2 and below): a request that cannot be read.</summary>
		public const int FATAL = -2;
		/// <summary>Fatal (ServerWebAccessManager): no session, the game goes back to its start.</summary>
		public const int NO_SESSION = 106;
		/// <summary>A receipt that no purchase of this account stands behind (InAppPurchaseControlTelrorex).</summary>
		public const int INVALID_RECEIPT = 301;
		/// <summary>The receipt of a purchase another account started (InAppPurchaseControlTelrorex).</summary>
		public const int RECEIPT_OF_OTHER_ACCOUNT = 50201;
		/// <summary>GamePreRegistration's code: no such code (HomeMailBox).</summary>
		public const int CODE_UNKNOWN = 107001;
		/// <summary>GamePreRegistration's code: the code was used already (HomeMailBox).</summary>
		public const int CODE_USED = 107030;
		/// <summary>GameInvite: no such inviter (SNManager).</summary>
		public const int INVITE_UNKNOWN = 107000;
		/// <summary>GameInvite: the invitation was taken already (SNManager).</summary>
		public const int INVITE_USED = 107010;

		// The stand-in's own.
		public const int BAD_PARAM = 100;
		public const int NO_ACCOUNT = 101;
		public const int DEVICE_MISMATCH = 102;
		public const int NOT_FOUND = 103;
		public const int ALREADY_DONE = 104;
		public const int NOT_ALLOWED = 105;
		public const int NOT_ENOUGH_CP = 201;
		public const int NOT_ENOUGH_COIN = 202;
		public const int NOT_ENOUGH_STAMINA = 203;
		public const int NOT_ENOUGH_TICKET = 204;
		public const int NOT_ENOUGH_POINT = 205;
		public const int NO_PLAY = 206;
		public const int AGE_NOT_REGISTERED = 302;
	}

	/// <summary>Ends a request with an error reply: the code and the text the game shows.</summary>
	public class ApiError : Exception
	{
		public readonly int code;

		public ApiError(int code, string message) : base(message)
		{
			this.code = code;
		}
	}
}
