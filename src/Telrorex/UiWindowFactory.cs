/*
 * Opens UI windows by pushing a prefab onto the UiManager stack and returning its handle. The
 * typed helpers open one specific window, cast its instance to the concrete class and fill its
 * fields before returning. Prefabs are found by turning the eWindow value into a "Window" plus
 * name asset path under the UI window resources folder.
 */
using System;
using UnityEngine;
using Framework;

namespace Telrorex
{
    public static class UiWindowFactory
	{
		public static Framework.UiWindowHandle Open(eWindow in_Type)
		{
			// The Push result is cast with as, so a result of another type comes back as null.
			Framework.UiWindowHandle handle = UiManager.CommandReq(Framework.UiManager.eCommand.Push, getPrefab(in_Type)) as Framework.UiWindowHandle;
			Framework.UiWindow window = handle.Instance;
			return handle;
		}

        public static Framework.UiWindowHandle OpenWebView(string windowLabel, string windowURL, string infoText = null, bool needCheckbox = false, Transform in_parent = null, bool activeTitle = true)
        {
            // Asking for the checkbox selects the WebView2 prefab; otherwise WebView is used.
            Framework.UiWindowHandle handle = Open(needCheckbox ? eWindow.WebView2 : eWindow.WebView);
            Framework.UiWindow window = handle.Instance;
            if (in_parent != null)
            {
                window.transform.SetParent(in_parent);
            }

            // Both web view variants are cast to WindowWebView, so both prefabs need that
            // component.
            var webView = window as WindowWebView;
			webView._titleLabel.text	= windowLabel;
			webView.url					= windowURL;
			webView.windowHandle		= handle;

			// Null or empty info text leaves the window's existing info text in place.
			if(!String.IsNullOrEmpty(infoText))
			{
				webView.infoText	= infoText;
			}

			if(webView._titleBase != null)
			{
				webView._titleBase.SetActive(activeTitle);
			}

            // Every web view handle opened here is also added to TelrorexComm.WebViewHandle.
            TelrorexComm.WebViewHandle.Add(handle);
            return handle;
        }

        public static Framework.UiWindowHandle OpenCharaInfo(CharaInfoWindow.charaInfoType infoType, HomeCharactersList characterList, int characterId)
        {
            Framework.UiWindowHandle handle = Open(eWindow.CharaInfo);
            Framework.UiWindow window = handle.Instance;
            var charaInfo = window as CharaInfoWindow;
            charaInfo.InfoType = infoType;
            charaInfo.CharacterList = characterList;
            charaInfo.CharacterId = characterId;
            return handle;
        }

        public static Framework.UiWindowHandle OpenRankingUp(HomeRankingUp.eRankingType rankingType, Network.RankingTable rankingTable)
        {
            Framework.UiWindowHandle handle = Open(eWindow.RankingUp);
            Framework.UiWindow window = handle.Instance;
            var rankingUp = window as HomeRankingUp;
            rankingUp.RankingType = rankingType;
            rankingUp.RankingTable = rankingTable;
            return handle;
        }

        public static Framework.UiWindowHandle OpenMissionList(Network.GameMissionListResponse missionListResponse, System.Collections.Generic.List<Network.MissionData> missionDataList, HomeMissionTop.eMissionType missionType)
        {
            Framework.UiWindowHandle handle = Open(eWindow.MissionList);
            Framework.UiWindow window = handle.Instance;
            var missionList = window as HomeMissionList;
            missionList.MissionListResponse = missionListResponse;
            missionList.MissionDataList = missionDataList;
            missionList.MissionType = missionType;
            return handle;
        }

        static GameObject getPrefab(eWindow id)
		{
			// For example, eWindow.CharaInfo gives the prefab name WindowCharaInfo.
			return getPrefab(string.Format("Window{0}", id.ToString()));
		}
		static GameObject getPrefab(string in_prefabName)
		{
			// Builds a project asset path with backslashes and the .prefab extension and passes it
			// unchanged to Framework.ResourceLoader.
			var filename = string.Format("Assets\\Resources\\Prefabs\\UI\\Window\\{0}.prefab", in_prefabName);
			var prefab = Framework.ResourceLoader.Load<UnityEngine.GameObject>(filename);
			return prefab;
		}
	}
}
