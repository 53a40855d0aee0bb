/*
 * Drives a singleton curtain animator through static Open and Close calls that do nothing when no
 * instance exists. Opening fires the open trigger, marks the curtain open and, if a pause menu
 * button exists, starts a routine that waits until layer 0 reaches the open loop state before
 * enabling that button's collider under the TitleCurtain mask. Closing stops that routine and
 * disables the collider again at once. The static isOpenAll and isCloseAll properties are true
 * only while layer 0's current state is the named loop state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Telrorex
{
	public class TitleCurtain : Framework.SingletonBase< TitleCurtain >
	{
		public Animator m_animator;

		private bool m_isOpen = false;
		public static bool isOpen {
			get { 
				return Framework.SingletonBase<TitleCurtain>.Instance != null ? Framework.SingletonBase<TitleCurtain>.Instance.m_isOpen : false;
			}
		}

		public static bool isOpenAll {
			get { 
				return Framework.SingletonBase<TitleCurtain>.Instance != null ? Framework.SingletonBase<TitleCurtain>.Instance.is_open_all : false;
			}
		}

		public static bool isCloseAll {
			get { 
				return Framework.SingletonBase<TitleCurtain>.Instance != null ? Framework.SingletonBase<TitleCurtain>.Instance.is_close_all : false;
			}
		}

		private bool is_open_all
		{
			get { 
				return this.check_current_animator("tutorial_open_lp");
			}
		}

		private bool is_close_all
		{
			get { 
				return this.check_current_animator("tutorial_close_lp");
			}
		}

		/// <summary>
		/// Open this instance.
		/// </summary>
		public static void Open()
		{
			if (Framework.SingletonBase<TitleCurtain>.Instance != null)
			{
				Framework.SingletonBase<TitleCurtain>.Instance.open();
			}
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public static void Close()
		{
			if (Framework.SingletonBase<TitleCurtain>.Instance != null)
			{
				Framework.SingletonBase<TitleCurtain>.Instance.close();
			}
		}

		/// <summary>
		/// Open this instance.
		/// </summary>
		private void open()
		{
			if (!m_isOpen)
			{
				// Clearing the opposite trigger stops a close that is still pending from playing
				// after this open.
				m_animator.ResetTrigger("close");
				m_animator.SetTrigger("open");
				// Set before the routine starts: its first check runs at once and reads this flag.
				m_isOpen = true;
				if (UiPauseMenuButton.Instance != null)
				{
					StartCoroutine(this.routine_pause_menu_button_set_active());
				}
			}
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		private void close()
		{
			if (m_isOpen)
			{
				m_animator.ResetTrigger("open");
				m_animator.SetTrigger("close");
				if (UiPauseMenuButton.Instance != null)
				{
					// Stopping every coroutine cancels a wait started by open, so it cannot enable
					// the collider again after this close.
					this.StopAllCoroutines();
					UiPauseMenuButton.SetColliderDisable(UiPauseMenuButton.eColliderEnabledMask.TitleCurtain, true);
				}
				m_isOpen = false;
			}
		}

		private IEnumerator routine_pause_menu_button_set_active()
		{
			// Polls once per frame; if the animator never reaches the open loop state, this keeps
			// running until stopped.
			while(! this.is_open_all)
			{
				yield return null;
			}
			// The flag is checked again because close may have run during the wait without
			// stopping this routine, for example when the pause button instance was gone by then.
			if (m_isOpen)
			{
				UiPauseMenuButton.SetColliderDisable(UiPauseMenuButton.eColliderEnabledMask.TitleCurtain, false);
			}
		}

		private bool check_current_animator(string in_animName)
		{
			// Only layer 0 is checked, and the name must match an animator state name exactly.
			return m_animator.GetCurrentAnimatorStateInfo(0).IsName(in_animName);
		}
	}
}
