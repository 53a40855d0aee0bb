using System.Collections;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Driver of the room scene. On start it logs in when the scene was entered cold, fetches the
	/// player's room (GameRoomEditStart) into RoomData, loads the main cast and builds the room
	/// screen (RoomHome), then fades in. The room menu buttons come here: Back returns home,
	/// Gacha goes home into the room item gacha, Warehouse opens the list of owned items. The Back
	/// key closes the foremost window, or presses the menu's back button when none is open.
	/// </summary>
	public class RoomSequence : SingletonBase<RoomSequence>
	{
		private const string c_sceneName = "room";

		private bool m_isReady;
		private bool m_isLeaving;

		public static void ChangeRoom()
		{
			SceneManager.ChangeScene(c_sceneName, SceneManager.Type.Level, true, 0.5f, false, true, true, true);
		}

		/// <summary>Carries out a room menu button; ignored until the room is built and once it is being left.</summary>
		public static void PushMenuButton(RoomDef.eMenuButton in_menuButton)
		{
			if (Exists)
			{
				Instance.push_menu_button(in_menuButton);
			}
		}

		IEnumerator Start()
		{
			Util.SetFadeImmediate(Color.black);

			if (!LoginManager.isLoggedIn)
			{
				yield return TelrorexComm.FirstCommAndDownload(false, null);
				if (!LoginManager.isLoggedIn)
				{
					OpeningMovieMainFenvebex.ChangeOpeningMovie();
					yield break;
				}
			}

			GameRoomEditStartResponse room_response = null;
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(GameRoomEditStartRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					room_response = response as GameRoomEditStartResponse;
				}
			});
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Destroy(comm);

			// Without the room there is nothing to show; the player goes back home.
			if (room_response == null)
			{
				leave(Home.eStartup.Home);
				yield break;
			}
			RoomData.Set(room_response);

			RoomHome.LoadResourceReq();
			yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null, true));

			RoomHome.Initialize();
			m_isReady = true;

			Fade.Start(Color.clear, 0.5f);
		}

		void Update()
		{
			if (!m_isReady || m_isLeaving || !Input.GetKeyDown(KeyCode.Escape) || UiManager.IsExecutingCommand)
			{
				return;
			}

			if (UiManager.GetForefrontUI() != null)
			{
				UiManager.CommandReq(UiManager.eCommand.Close);
			}
			else if (!RoomHome.MenuButton.isChanging)
			{
				push_menu_button(RoomHome.MenuButton.FindBackButton().menuButton);
			}
		}

		private void push_menu_button(RoomDef.eMenuButton in_menuButton)
		{
			if (!m_isReady || m_isLeaving || UiManager.IsExecutingCommand)
			{
				return;
			}

			switch (in_menuButton)
			{
				case RoomDef.eMenuButton.Back:
					leave(Home.eStartup.Home);
					break;

				case RoomDef.eMenuButton.Gacha:
					leave(Home.eStartup.RoomGacha);
					break;

				case RoomDef.eMenuButton.Warehouse:
					open_warehouse();
					break;
			}
		}

		private void leave(Home.eStartup in_startup)
		{
			m_isLeaving = true;
			if (m_isReady)
			{
				RoomHome.MenuButton.SetEnableAll(false);
			}
			HomeManager.ChangeHome(in_startup);
		}

		/// <summary>Opens the warehouse window with one cell per owned item, in RoomData's order.</summary>
		private void open_warehouse()
		{
			UiHandle handle = UiManager.CommandReq(UiManager.eCommand.Open, RoomContainer.GetUiPrefab(RoomDef.eUiPrefab.Warehouse));
			UIGrid grid = handle.Instance.GetComponentInChildren<UIGrid>();

			foreach (RoomDef.WarehouseItem item in RoomData.Warehouse.itemList)
			{
				GameObject cell_obj = RoomContainer.CreateUi(RoomDef.eUiPrefab.WarehouseCell, grid.transform);
				cell_obj.GetComponent<RoomWarehouseCell>().SetItem(item);
			}
			grid.Reposition();
		}
	}
}
