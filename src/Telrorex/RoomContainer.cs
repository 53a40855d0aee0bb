using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Prefabs of the room scene: the UI parts indexed by RoomDef.eUiPrefab (the inspector array
	/// follows that enum's order) and the character placed in the room.
	/// </summary>
	public class RoomContainer : SingletonBase<RoomContainer>
	{
		[ArrayEnumLabelAttribute(typeof(RoomDef.eUiPrefab))]
		[SerializeField] private GameObject[] m_uiPrefabArray = new GameObject[0];

		public static GameObject GetUiPrefab(RoomDef.eUiPrefab uiPrefab)
		{
			return Instance.m_uiPrefabArray[(int)uiPrefab];
		}

		/// <summary>Makes a UI part under parent; it belongs to the room scene.</summary>
		public static GameObject CreateUi(RoomDef.eUiPrefab uiPrefab, Transform parent)
		{
			return UiManager.Instance.Instantiate(GetUiPrefab(uiPrefab), UiManager.TAG_DEFAULT, parent);
		}

		/// <summary>
		/// Makes the character (its bundle must be loaded) under parent, keeping its prefab-local
		/// placement, gives it the room's standing motion (RoomCast) and draws its widgets
		/// depthOffset above their own depth, so it sits in the room's layer order.
		/// </summary>
		public static GameObject InstantiateCharacter(int characterId, Transform parent, int depthOffset)
		{
			GameObject obj = CommonContainer.InstantiateCharacter(characterId);
			if (obj == null)
			{
				return null;
			}

			obj.transform.SetParent(parent, false);

			if (obj.GetComponent<RoomCast>() == null)
			{
				obj.AddComponent<RoomCast>();
			}

			foreach (UIWidget widget in obj.GetComponentsInChildren<UIWidget>(true))
			{
				widget.depth += depthOffset;
			}

			return obj;
		}
	}
}
