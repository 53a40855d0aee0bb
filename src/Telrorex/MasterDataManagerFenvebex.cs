/*
 * Loads eight registered master-data tables from the server and hands them out by name as cached
 * responses. LoadMasterData starts load_master_data on the singleton. When the data is not yet
 * valid, that coroutine stores the indicator flag, calls the base LoadMasterData, and polls
 * IsValid each frame. Once the data is valid, it builds the sprite-name dictionary and the award
 * list. The MasterDataDownLoad override reads that same flag, sends one request with a temporary
 * SimServerComm, and stores each returned table by name. Clear deletes the cached .data files.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Framework;
using Framework.AB;
using Telrorex.Network;

namespace Telrorex
{
	public class MasterDataManagerFenvebex : Framework.MasterDataManager
	{
		//==========================================
		//		Public Field
		//------------------------------------------
		public static MasterDataManagerFenvebex Instance
		{
			// The explicit cast throws InvalidCastException if the shared MasterDataManager
			// singleton is some other subclass.
			get { return (MasterDataManagerFenvebex) SingletonBase<MasterDataManager>.Instance; }
		}

		//==========================================
		//		Private Field
		//------------------------------------------
		private bool m_isShowIndicator = false;
		
		//==========================================
		//		Protected Function
		//------------------------------------------
		// 初期化
		protected override void OnSingletonAwake()
		{
			// The first string is the lookup key that GetWebResponse takes, as FindRoomItemBase
			// does with "room_item".
			InsertMasterData("character", "DataCharacterBase", "Telrorex.Network.DataCharacterBaseResponse");
			InsertMasterData("puzzle_item", "DataPuzzleItemBase", "Telrorex.Network.DataPuzzleItemBaseResponse");
			InsertMasterData("skill_exp", "DataSkillExpBase", "Telrorex.Network.DataSkillExpBaseResponse");
			InsertMasterData("fairytale", "DataFairytaleBase", "Telrorex.Network.DataFairytaleBaseResponse");
			InsertMasterData("user_rank", "DataUserRankBase", "Telrorex.Network.DataUserRankBaseResponse");
			InsertMasterData("character_exp", "DataCharacterExpBase", "Telrorex.Network.DataCharacterExpBaseResponse");
			InsertMasterData("award", "DataAwardBase", "Telrorex.Network.DataAwardBaseResponse");
			InsertMasterData("room_item", "DataRoomItemBase", "Telrorex.Network.DataRoomItemBaseResponse");
		}

		void Start()
		{

		}

		void Update()
		{

		}

		protected override void OnSingletonDestroy()
		{
		}

		public static Coroutine LoadMasterData(bool in_isShowIndicator)
		{
			// Returns the Coroutine so a caller can yield on it until loading and the follow-up
			// initialization finish.
			return Instance.StartCoroutine(Instance.load_master_data(in_isShowIndicator));
		}

		public static void Clear()
		{
			if (Instance != null)
			{
				Instance.clear();
			}
		}

		public static T GetWebResponse<T>(string in_name) where T : ServerWebResponse
		{
			// The as-cast gives null when the stored response is of another type, so a missing
			// table and a mismatched one look the same to callers.
			ServerWebResponse ret = Instance.GetWebResponse(in_name);

			if (ret != null)
			{
				return ret as T;
			}
			else
			{
				return null;
			}
		}

		public static Telrorex.Network.RoomItemBase FindRoomItemBase(int in_roomItemId)
		{
			// Expects the room_item table to be loaded; FindIndex returns -1 when no entry has the
			// id, which becomes a null result.
			DataRoomItemBaseResponse res = GetWebResponse<DataRoomItemBaseResponse>("room_item");
			int index = System.Array.FindIndex(res.room_item_base_list, 
            (Telrorex.Network.RoomItemBase item) => item.id == in_roomItemId);
			return index >= 0 ? res.room_item_base_list[index] : null;
		}

		//==========================================
		//		Private Function
		//------------------------------------------

		private IEnumerator load_master_data(bool in_isShowIndicator)
		{
			// When the data is already valid, the coroutine ends at once and the sprite dictionary
			// and award list are not initialized again.
			if (!IsValid())
			{
				// Stored before LoadMasterData so that MasterDataDownLoad, which has no parameter
				// for it, can pass it to the communication component.
				m_isShowIndicator = in_isShowIndicator;

				LoadMasterData();

				while (!IsValid())
				{
					yield return null;
				}

				//マスターデータのロードが終わったらスプライト名辞書とアワード一覧を初期化する
				CommonContainer.InitializeSpriteNameDict();
                TelrorexComm.networkData.InitializeAwardBaseList();
			}
		}

		protected override IEnumerator MasterDataDownLoad(string mVer)
		{
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();

			Telrorex.Network.GameGetMasterDataRequest request =
				Telrorex.Network.GameGetMasterDataRequest.Create(mVer);

			// Stored table data is cleared before the request, and in the callback each md_base
			// entry is stored again under its own name.
			clearMasterDataEncryption();

			comm.showIndicator = m_isShowIndicator;

			comm.RequestComm(request,
			                 delegate(bool success, ServerWebResponse response) {
				if (success)
				{
					Telrorex.Network.GameGetMasterDataResponse getMasterDataResult =
						response as Telrorex.Network.GameGetMasterDataResponse;
					if (response != null)
					{
						foreach (Telrorex.Network.MDBase mdBase in getMasterDataResult.md_base)
						{
							setMasterDataEnctyption(mdBase.name, mdBase.data);
						}
					}
					else
					{
					}
				}
				else
				{
				}
			}, null, null, false
			);
			
			// Waits one frame at a time until the request ends, and only then removes the
			// component added for this download.
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Object.Destroy(comm);
		}

		void clear()
		{
			// Does nothing if the directory is missing, and deletes only top-level *.data files,
			// leaving subdirectories alone.
			if (Directory.Exists(GetDocumentsPath()))
			{
				string[] paths = Directory.GetFiles(GetDocumentsPath(), "*.data", SearchOption.TopDirectoryOnly);
				foreach (string path in paths)
				{
					File.Delete(path);
				}
			}
		}
	}
}
