using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// The stage the gacha draw is played on. StartEffect plays the opening; when it has ended the
	/// stage waits for the player's action (IsWaitingForInput), AdvanceEffectSeq then plays the
	/// reveal, after which IsEffectEnd is true. Skip ends the effect at once; Reset puts the stage
	/// back to rest for the next draw. The gacha type and the rarity of the draw are handed to the
	/// stage's animator (integers "type" and "rarity") so it can play the matching look.
	/// </summary>
	public class HomeGachaStage : MonoBehaviour
	{
		private enum ePhase
		{
			Idle,
			Opening,
			WaitInput,
			Reveal,
			End,
		}

		[SerializeField] private Animator m_animator;

		private ePhase m_phase = ePhase.Idle;
		private GameDef.eGACHA_TYPE m_gachaType;
		private int m_rarity;

		public GameDef.eGACHA_TYPE EventType
		{
			get { return m_gachaType; }
			set
			{
				m_gachaType = value;
				if (m_animator != null)
				{
					m_animator.SetInteger("type", (int)value);
				}
			}
		}

		public int Rarity
		{
			get { return m_rarity; }
			set
			{
				m_rarity = value;
				if (m_animator != null)
				{
					m_animator.SetInteger("rarity", value);
				}
			}
		}

		public bool IsWaitingForInput
		{
			get { return m_phase == ePhase.WaitInput; }
		}

		public bool IsEffectEnd
		{
			get { return m_phase == ePhase.End; }
		}

		void Update()
		{
			switch (m_phase)
			{
				case ePhase.Opening:
					if (is_animation_end())
					{
						m_phase = ePhase.WaitInput;
					}
					break;

				case ePhase.Reveal:
					if (is_animation_end())
					{
						m_phase = ePhase.End;
					}
					break;
			}
		}

		public void StartEffect()
		{
			m_phase = ePhase.Opening;
			play("gachastage_start");
		}

		public void AdvanceEffectSeq()
		{
			if (m_phase == ePhase.WaitInput)
			{
				m_phase = ePhase.Reveal;
				play("gachastage_open");
			}
		}

		public void Skip()
		{
			m_phase = ePhase.End;
		}

		public void Reset()
		{
			m_phase = ePhase.Idle;
			play("gachastage_idle");
		}

		private void play(string in_state)
		{
			if (m_animator != null)
			{
				m_animator.Play(in_state, -1, 0.0f);
			}
		}

		private bool is_animation_end()
		{
			return m_animator == null || m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f;
		}
	}
}
