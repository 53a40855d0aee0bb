/*
 * Represents one day slot in the login-bonus grid. The setters write the day label, toggle the
 * check and next markers by activating their objects, and forward the prize to a
 * UiLoginBonusPrize. PopUpReq fires the animator trigger "on".
 */
using UnityEngine;

using Telrorex.Network;

namespace Telrorex
{
public class HomeLoginBonusCell : MonoBehaviour
{
	//----------------------
	// member
	//----------------------
	
	public	UILabel				m_labelDay;
	[Space( 8.0f )]
	public	GameObject			m_objCheck;
	public	GameObject			m_objNext;
	[Space( 8.0f )]
	public	UiLoginBonusPrize	m_prize;
	[Space( 8.0f )]
	public	Animator			m_animator;

	//----------------------
	// method
	//----------------------

	public	int				day
	{
		set
		{
			// For example, a value of 3 becomes "3 Day".
			m_labelDay.text	=	value + " Day";
		}
	}

	/// <summary>
	/// The getter reads the marker object's own active flag, so it reflects whatever last activated
	/// or deactivated that object.
	/// </summary>
	public	bool			check
	{
		get{ return m_objCheck.activeSelf; }
		set{ m_objCheck.SetActive( value ); }
	}

	public	bool			next
	{
		get{ return m_objNext.activeSelf; }
		set{ m_objNext.SetActive( value ); }
	}

	public	PrizeData		prizeData
	{
		set
		{
			m_prize.prizeData	=	value;
		}
	}

	//----------------------
	// ---　コールバック　---
	//----------------------

	public	void	PopUpReq()
	{
		m_animator.SetTrigger( "on" );
	}
	
}
}
