using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The game's side of the Noah SDK (offer wall and install attribution): the Noah id sent with
	/// registration and login, whether the offer banner may be shown, and the state of the
	/// install commit (a commit that succeeded makes registration report the Noah route). The SDK
	/// as built here never connects, so there is no Noah id, no offer and no commit.
	/// </summary>
	public class SysNoahFacade : SGNFW.Common.Singleton<SysNoahFacade>
	{
		// Given by the SDK when it has connected.
		private string m_noahId = null;
		private bool m_offerEnabled = false;
		private NoahUnity.Noah.ResultState m_commitResultState;

		/// <summary>The Noah id of this device, or null while the SDK has not connected.</summary>
		public static string NoahID
		{
			get { return Exists ? Instance.m_noahId : null; }
		}

		/// <summary>Whether the offer wall can be opened: only once the SDK has connected and offers one.</summary>
		public static bool IsOfferEnable
		{
			get { return Exists && !string.IsNullOrEmpty(Instance.m_noahId) && Instance.m_offerEnabled; }
		}

		public NoahUnity.Noah.ResultState CommitResultState
		{
			get { return m_commitResultState; }
		}

		/// <summary>
		/// Opens the offer wall of the SDK. Without a connected SDK there is no offer wall, and the
		/// banner that leads here is not shown (UiBanner.IsActiveBanner).
		/// </summary>
		public void Offer()
		{
			UnityEngine.Debug.Log("SysNoahFacade.Offer: " + (IsOfferEnable ? "offer wall requested" : "no offer wall, the Noah SDK has not connected"));
		}
	}
}
