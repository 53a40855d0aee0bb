/*
 * Chooses which queued login bonus to show next and opens its window. Both Start and
 * OnUiWindowWake run routine_open_window. That routine waits until HomeManager is initialized and
 * idle, then takes one bonus from the normal queue, or from the special queue only when the normal
 * queue is empty. It stores the bonus in currentData, where HomeLoginBonus reads it, then pushes
 * the bonus window as an overlay, or pops the UI if nothing is queued.
 */
using UnityEngine;
using System.Collections;

using Framework;
using Telrorex.Network;

namespace Telrorex
{
//--------------------------------------------
//   ログインボーナスのマネージャー
//--------------------------------------------
public	class	HomeLoginBonusManager : SingletonBase<HomeLoginBonusManager>
{
	public		class	current_data_t
	{
		/// <summary>
		/// Holds the bonus being shown; null when neither queue had one.
		/// </summary>
		public			LoginBonus	m_loginBonus	=	null;						///< ログインボーナスPacketデータ
		public			bool		m_isSpecial		=	false;						///< 期間限定か否かのflug
	}
	
	//--------------------
	// member
	//--------------------

	public	GameObject	m_prefabLoginBonus;

	private current_data_t	m_currentData		=	new current_data_t();
	
	//--------------------
	// method
	//--------------------
	
	static public current_data_t	currentData
	{
		// Returns null when no manager instance exists.
		get{ return (Instance != null) ? Instance.m_currentData : null; }
	}


	//--------------------
	// ---　コールバック　---
	//--------------------
	
	private void Start()
	{
		StartCoroutine( routine_open_window() );
	}

	override protected void OnSingletonAwake()
	{
	}

	override protected void OnSingletonDestroy()
	{
		// On destroy, releases HomeManager's child-busy state if HomeManager still exists.
		if( HomeManager.Instance != null )
		{
			HomeManager.Instance.ClearChildBusy();
		}
	}
	
	private void OnUiWindowWake()
	{
		StartCoroutine( routine_open_window() );
	}

	//--------------------
	// ---　内部処理　---
	//--------------------

	private	IEnumerator		routine_open_window()
	{
		// LoginBonusの受け取り通信中は抜けないので待つ
		while( !HomeManager.isInitialized || HomeManager.Instance.isCommandExecuting )
		{
			yield return null;
		}

		// Reset first so an earlier bonus or special flag is never reused.
		m_currentData.m_loginBonus	=	null;
		m_currentData.m_isSpecial	=	false;

		// 通常ボーナスがキューにあれば
		if( m_currentData.m_loginBonus == null
			&&
			TelrorexComm.networkData.loginBonus.normalQueue.Count > 0 )
		{
			// Normal bonuses take priority; each pass removes exactly one bonus from the queues.
			m_currentData.m_loginBonus		=	TelrorexComm.networkData.loginBonus.normalQueue.Dequeue();
		}

		// 期間限定ボーナスがキューにあれば
		if( m_currentData.m_loginBonus == null
			&&
			TelrorexComm.networkData.loginBonus.specialQuene.Count > 0 )
		{
			m_currentData.m_loginBonus	=	TelrorexComm.networkData.loginBonus.specialQuene.Dequeue();
			// The special flag is set only on this path, and HomeLoginBonus uses it to show
			// m_objLimited.
			m_currentData.m_isSpecial	=	true;
		}

		if( m_currentData.m_loginBonus != null )
		{	// ログインボーナスがあれば
			HomeManager.PushUiReq( m_prefabLoginBonus, Home.ePushUiAction.Overlay );
		}
		else
		{	// 無ければウィンドウを閉じる
			HomeManager.PopUiReq();
		}
	}
}
}
