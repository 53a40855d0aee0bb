/*
 * Shows three bonus rows (TimePlus, Magnet, Pinball), each with a multiplier label and a score
 * that a caller sets through SetScore. Once the dialog is prepared, it waits one second and then
 * counts every row's displayed score up at m_addSpeed per second. Each frame it writes the row sum
 * to the total label and sets UiScore to the starting score plus that sum. Holding the mouse
 * button completes the count at once. A sound effect runs during the count and is stopped when the
 * count ends or the dialog is destroyed, and OK is enabled 0.25 s after the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Framework.sound;
using Telrorex.sound;

namespace Telrorex
{
	public class DialogLastBonusSP : UiDialog
	{
		[System.Serializable]
		public class row_t
		{
			public UILabel m_labelNumberOfPiece;
			public UILabel m_labelScore;
			/// <summary>
			/// Target score for the row. m_dispScore below is the value currently shown while
			/// counting toward it.
			/// </summary>
			[System.NonSerialized] public float m_score;
			[System.NonSerialized] public float m_dispScore;
		}

		public enum eColumn
		{
			TimePlus = 0,
			Magnet,
			Pinball,
		};

		[Header("- DialogLastBonusSP")]
		public UIButton m_buttonOK;

		/// <summary>
		/// Indexed by (int)eColumn, so it needs one entry per column, in enum order.
		/// </summary>
		[ArrayEnumLabel(typeof(eColumn))]
		public row_t[] m_rowArray;

		[Space(8)]
		public UILabel m_labelTotalScore;

		[Space(8)]
		public float m_addSpeed;

		private HandleOfSE m_handleOfSE = null;
		
		protected override void UiAwake()
		{
 			base.UiAwake();

			foreach(row_t row in m_rowArray)
			{
				row.m_labelScore.text = "0"; 
			}
			m_labelTotalScore.text = "0";
			m_buttonOK.isEnabled = false;
		}
		
		protected override void onPrepared()
		{
			StartCoroutine(routine_count_up());
		}

		protected override void UiOnDestroy()
		{
			se_stop();
		}
		
		public void SetScore(eColumn in_column, int in_mul, float in_score)
		{
			row_t row = m_rowArray[(int)in_column];
			row.m_labelNumberOfPiece.text = string.Format(LocalizationManager.Get("PUZZLE_LASTBONUS_SP_MUL_FORMAT"), in_mul);
			// The count-up reads m_score every frame, so a value set before the count finishes is
			// still picked up.
			row.m_score = in_score;
		}

		private IEnumerator routine_count_up()
		{
			yield return new WaitForSeconds(1.0f);

			// The base score is read once. Each frame then sets base plus the shown rows instead
			// of adding to UiScore, e.g. base 10,000 with rows at 300, 200 and 0 gives 10,500.
			ulong score = UiScore.Value;
			se_play(eSE_ID.puzzle_bonus_piece_count);
			while(true)
			{
				// Holding the button snaps every row to its target and leaves finished true, so
				// the loop ends this frame.
				bool is_skip = Input.GetMouseButton(0);
				bool finished = true;

				// Every row rises by the same step, so smaller rows finish first: with m_addSpeed
				// 1,000, rows of 500 and 2,000 finish after 0.5 s and 2 s.
				float add = m_addSpeed * Util.deltaTime;
				float disp_total_score = 0.0f;
				foreach(row_t row in m_rowArray)
				{
					if(is_skip)
					{
						row.m_dispScore = row.m_score;
					}
					else
					{
						row.m_dispScore += add;
						
						if(row.m_dispScore < row.m_score)
						{
							finished = false;
						}
						else
						{
							row.m_dispScore = row.m_score;
						}
					}
				
					row.m_labelScore.text = string.Format("{0:#,0}", row.m_dispScore);
					disp_total_score += row.m_dispScore;
				}
				m_labelTotalScore.text = string.Format("{0:#,0}", disp_total_score);
				// The cast to ulong truncates the fractional part of the running total.
				UiScore.Set(score + (ulong)disp_total_score);

				if(finished)
				{
					break;
				}
				yield return null;
			}
			se_stop();
			
			yield return new WaitForSeconds(0.25f);
			m_buttonOK.isEnabled = true;
		}

		private void se_play(eSE_ID in_seId)
		{
			// The previous handle is stopped first, so at most one effect is held at a time.
			se_stop();
			m_handleOfSE = CriSeManager<eSE_ID>.Play(in_seId);
		}

		private void se_stop()
		{
			if(m_handleOfSE != null)
			{
				m_handleOfSE.Stop(false);
				m_handleOfSE = null;
			}
		}
		
	}
}
