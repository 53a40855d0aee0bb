/*
 * A singleton mapping each list item type to a prefab. CreateListItem returns null when no
 * instance exists; otherwise it instantiates the prefab through UiManager under the given parent
 * and activates it.
 */
using System;
using Framework;
using UnityEngine;

namespace Telrorex
{
	public class HomeGachaFactory : SingletonBase<HomeGachaFactory>
	{
		public enum eListType
		{
			/// <summary>
			/// Values index _listItemPrefabs, which is sized to the enum count, so the prefab order
			/// must follow this enum.
			/// </summary>
			Gacha=0,
			StepUpGacha,
			Information,
			InformationText,
			InformationButton,
		}


		[ArrayEnumLabel(typeof(eListType))]
		[SerializeField]
		private GameObject[] _listItemPrefabs = new GameObject[Enum.GetNames(typeof(eListType)).Length];


		#region interface

		public static GameObject CreateListItem( eListType e_type, Transform parent )
		{
			HomeGachaFactory instance = HomeGachaFactory.Instance;
			if ( instance != null )
			{
				return instance.createListItem( e_type, parent );
			}
			return null;
		}

		#endregion

		#region Unity methods

		// Use this for initialization
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
		
		}

		#endregion

		#region private methods

		GameObject createListItem( eListType e_type, Transform parent )
		{
			GameObject prefab = _listItemPrefabs[(int)e_type];
			GameObject instance = UiManager.Instance.Instantiate( prefab,"home",parent );
			instance.SetActive( true );
			return instance;
		}
		#endregion

	}
}
