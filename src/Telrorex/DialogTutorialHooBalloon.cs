/*
 * Tutorial speech balloon that shows a sequence of localized messages one at a time, advancing on
 * each confirmation and closing with a Confirmation result after the last. Callers can run Lock as
 * a coroutine to freeze the balloon once a given key is on screen, then call Unlock to let the
 * user continue.
 */
using UnityEngine;
using Framework;
using System.Collections.Generic;

namespace Telrorex
{
	public class DialogTutorialHooBalloon : Framework.UiDialog
	{
		#region Inner class & enum

		public enum ePosition
		{
			Low,
			Middle,
			High
		}

		#endregion

		#region Serialize members

		[Header("- DialogTutorialHooBalloon")]
		public Transform	m_posRoot;
		public GameObject	m_arrowObjRoot;
		[ArrayEnumLabel(typeof(ePosition))]
		public float[]		m_heightArray;

		#endregion

		#region Private members

		/// <summary>
		/// Label color taken from the prefab in UiAwake; instead of tinting the label, each message
		/// is wrapped in NGUI color tags using this color.
		/// </summary>
		Color	m_fontColor;
		string	m_currentKey;
		Queue<string> m_localizationKeyQueue = new Queue<string>();
		bool m_isLock;
		/// <summary>
		/// When set, confirming on the last message leaves the dialog open and reports no result.
		/// </summary>
		bool m_isKeepOpening;

		#endregion
		#region Public properties

		public string currentKey { get { return m_currentKey; } }
		public bool isLock { get { return m_isLock; } set { m_isLock = value; } }
		public bool isKeepOpening { set { m_isKeepOpening = value; } }
		public bool isShowArrow { set { m_arrowObjRoot.SetActive( value ); } }

		#endregion
		#region Framework.UIDialog method

		protected override void UiAwake()
		{
			//fontColorをUILabelに適応すると半ばのgrayバランスでおかしくなるのでここでおいておく
			m_fontColor = _message.color;
			_message.color = new Color( 1, 1, 1 );
			message = string.Empty;
		}

		#endregion
		#region Public methods

		public void InitPosition( ePosition in_position )
		{
			var pos = m_posRoot.transform.localPosition;
			// m_heightArray is indexed by ePosition, so it needs one entry for each of Low, Middle
			// and High.
			pos.y = m_heightArray[(int)in_position];
			m_posRoot.transform.localPosition = pos;
		}

		public void InitLocalizationKey( string[] in_keyArray )
		{
			// The first key is shown at once and the rest are queued; an empty array throws here.
			// Keys {A,B,C} show A, then B and C after two confirmations, and a third confirmation
			// closes the dialog.
			m_currentKey = in_keyArray[0];
			message = get_message( m_currentKey );

			m_localizationKeyQueue.Clear();
			for ( int i = 1 ; i < in_keyArray.Length ; i++ )
			{
				m_localizationKeyQueue.Enqueue( in_keyArray[i] );
			}
		}

		public override void OnSelectConfirmation()
		{
			if ( Framework.PauseManager.isPaused == true ) return;

			if ( !m_isLock )
			{
				if ( m_localizationKeyQueue.Count > 0 )
				{
					m_currentKey = m_localizationKeyQueue.Dequeue();
					message = get_message( m_currentKey );
					this.PlaySE( UiConfig.eSE.Select );
				}
				else if ( !m_isKeepOpening )
				{
					m_currentKey = string.Empty;
					this.PlaySE( UiConfig.eSE.Select );
					set_result( Framework.UiDialogHandle.eResult.Confirmation );
				}
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// 出したいリソースのキーになるまでロックする
		/// 出す前にLockし、出したらUnLockする
		/// </summary>
		public static System.Collections.IEnumerator Lock( Framework.UiDialogHandle in_dialoghandle , string in_localizationKey )
		{
			var dialog = in_dialoghandle.Instance as DialogTutorialHooBalloon;
			// The wait also stops when the dialog no longer waits for a response, and in that case
			// the lock is still set.
			while ( in_dialoghandle.IsWaitingForResponse && dialog.currentKey != in_localizationKey )
			{
				yield return null;
			}

			dialog.isLock = true;
		}

		public static void Unlock( Framework.UiDialogHandle in_dialoghandle )
		{
			var dialog = in_dialoghandle.Instance as DialogTutorialHooBalloon;
			dialog.isLock = false;
		}

		#endregion
		#region Helper's methods

		string get_message( string in_localizationKey )
		{
			var _string = Framework.LocalizationManager.Get( in_localizationKey );
			var _encodeColor = NGUIText.EncodeColor( m_fontColor );
			var _coloredText = string.Format( "[{0}]{1}[-]" , _encodeColor , _string );
			return _coloredText;
		}

		#endregion
	}
}
