/*
 * Runs a roulette that lands on a slot matching an awarded score and then grants that slot's
 * reward. Initialize labels each slot from a score list, picks the target slot and precomputes the
 * angle at which the wheel must stop. After the dialog is prepared, an effect flies from the skill
 * gauge to the wheel. The wheel then spins while m_rotateTimer, the remaining angle in degrees,
 * counts down to the target, slowing over the final stretch. A slot value below 2,000,000 is
 * counted into the score; a value at or above it is added as play time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	// ラストボーナス：スキルゲージ１０本
	public class DialogLastBonusSkill : UiDialog
	{
		[System.Serializable]
		public class score_range_t
		{
			public int m_scoreIndex;
			public UILabel m_label;

			/// <summary>
			/// Slot values are encoded by range: below 1,000,000 a plain score, 1,000,000 to
			/// 1,999,999 a percentage (value minus 1,000,000), and 2,000,000 and up extra seconds,
			/// e.g. 1,000,050 shows "50%" and 2,000,010 shows "+10s".
			/// </summary>
			public int m_score;
			public Transform m_anchor0;
			public Transform m_anchor1;
		}
		
		[Header("- DialogLastBonusSkill")]
		public UILabel m_labelTalk;
		public UIButton m_buttonOK;

		[Space(8)]
		public Transform m_rouletteRoot;
		public float m_rotateSpeed;

		[Space(8)]
		public GameObject m_objGetScore;
		public UILabel m_labelGetScore;
		public float m_scoreAddSpeed;

		[Space(8)]
		public score_range_t[] m_scoreRangeArray;

		private float m_targetRotZ = 0.0f;
		private int m_targetScore = 0;
		private int m_targetScoreOrigin = 0;
		private float m_rotateTimer = 0.0f;
		private float m_slowDownTime = 0.0f;

		protected override void UiAwake()
		{
			base.UiAwake();

			m_buttonOK.isEnabled = false;
			m_objGetScore.SetActive(false);
			m_labelTalk.text = LocalizationManager.Get("PUZZLE_LASTBONUS_SKL_TALK_BEFORE");
		}
		
		protected override void onPrepared()
		{
			StartCoroutine(routine_rotate());
		}
		
		public void Initialize(List<int> in_scoreList, int in_score)
		{
			foreach(score_range_t scoreRange in m_scoreRangeArray)
			{
				// The index is clamped to the list, so a slot pointing past the end reuses the
				// last entry.
				int slotScore = in_scoreList[Mathf.Clamp(scoreRange.m_scoreIndex, 0, in_scoreList.Count - 1)];
				scoreRange.m_score = slotScore;
				if(slotScore < 1000000)
				{
					scoreRange.m_label.text = string.Format("{0:#,0}", slotScore);
				}
				else if(slotScore < 2000000)
				{
					scoreRange.m_label.text = string.Format("{0:#,0}", slotScore - 1000000) + "%";
				}
				else
				{
					scoreRange.m_label.text = "+" + string.Format("{0:#,0}", slotScore - 2000000) + "s";
				}
			}
			
			score_range_t targetScoreRange = null;
			// Collects every slot whose value equals the awarded score and picks one at random;
			// with no match, the first slot is used.
			score_range_t[] sameScoreRangeArray = System.Array.FindAll(m_scoreRangeArray, (score_range_t sr) => { return sr.m_score == in_score; });
			if(sameScoreRangeArray.Length == 0)
			{
				targetScoreRange = m_scoreRangeArray[0];
			}
			else
			{
				targetScoreRange = Util.SimpleRandomItem<score_range_t>(sameScoreRangeArray);
			}

			// The wheel is reset to zero first, so the anchor rotations are read from the wheel's
			// rest pose.
			set_rotation(0.0f);
			// Takes a random point 20% to 80% of the way between the slot's two anchors, so the
			// wheel never stops on a slot edge.
			Quaternion addRot = Quaternion.Lerp(targetScoreRange.m_anchor0.transform.rotation, targetScoreRange.m_anchor1.rotation, Random.Range(0.2f, 0.8f));
			// The 90 degree angle is the pointer tested by search_current_score_range. A chosen
			// point at z = 30 gives a target of 60, and 30 + 60 = 90.
			m_targetRotZ = 90.0f - addRot.eulerAngles.z;
			m_targetScore = targetScoreRange.m_score;
			m_targetScoreOrigin = m_targetScore;
			if(m_targetScoreOrigin >= 1000000 && m_targetScoreOrigin < 2000000)
			{
				ulong value = UiScore.Value;
				// A percentage slot becomes an absolute score from the current UiScore, e.g. score
				// 500,000 with slot 1,000,020 gives 20%, so 100,000. m_targetScoreOrigin keeps the
				// encoded value for the reward branch.
				m_targetScore = (int)(value * (ulong)(m_targetScore-1000000) / 100);
			}
			// The spin covers 5 to 6 full turns (1,800 to 2,160 degrees), and slowing starts
			// somewhere in the last 720 to 900 degrees.
			m_rotateTimer = 360.0f * (5.0f + Random.value);
			m_slowDownTime = 720.0f + Random.Range(0.0f, 180.0f);
			m_labelGetScore.text = string.Format("{0:#,0}", m_targetScore);
			// The wheel starts m_rotateTimer degrees past the target, so it reaches m_targetRotZ
			// as the timer reaches zero.
			set_rotation(m_targetRotZ + m_rotateTimer);
		}

		private IEnumerator routine_rotate()
		{
			// 背景のよーいストップラベルが出るときまで待つ
			yield return new WaitForSeconds(1.0f);

			// ルーレット用エフェクトに切り替え
			GameObject efcMoveObj = PuzzleContainer.CreateByPool(PuzzleContainer.ePrefab.EfcLastBonus, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleHigh);
			EfcMove efcMove = efcMoveObj.GetComponent<EfcMove>();
			
			Vector3 startPos = SingletonBase<UiSkillGauge>.Instance.m_efcGoalTransform.position;
			Vector3 goalPos = m_rouletteRoot.transform.position;
			// The control points sit one and two thirds along the line from the gauge to the
			// wheel, moved onto the wheel's x.
			Vector3 ctrlPos1 = Vector3.Lerp(startPos, goalPos, 0.3333f);
			Vector3 ctrlPos2 = Vector3.Lerp(startPos, goalPos, 0.6666f);
			ctrlPos1.x = goalPos.x;
			ctrlPos2.x = goalPos.x;

			efcMove.Initialize(
					startPos, 
					ctrlPos1,
					ctrlPos2,
					goalPos);

			SingletonBase<UiSkillGauge>.Instance.SetLastBonusState();

			CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_light_to_roulette);

			yield return null;

			while(efcMove.currentRatio < 1.0f)
			{
				yield return null;
			}

			GameObject efcGoalObj = PuzzleContainer.CreateByPool(PuzzleContainer.ePrefab.EfcLastBonusHit, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleHigh);
			efcGoalObj.transform.position = transform.position;

            // The slot under the pointer is tracked so a tick sound plays each time a new slot
            // passes.
            score_range_t currentScoreRange = search_current_score_range();

			while(m_rotateTimer > 0.0f)
			{
				bool is_break = false;
			    
				float rotateSpeed = m_rotateSpeed;
				if(Input.GetMouseButton(0))
				{
					// A tap zeroes the remaining angle, so this frame's rotation lands exactly on
					// the target.
					m_rotateTimer = 0.0f;
					is_break = true;
				}
				else if(m_rotateTimer < m_slowDownTime)
				{
					// Speed scales with the remaining share of the slowdown, e.g. 360 of 720
					// degrees left gives half speed. The loop ends once the speed drops below 1
					// degree per second.
					rotateSpeed *= m_rotateTimer / m_slowDownTime;
					if(rotateSpeed < 1.0f) 
					{
						is_break = true;
					}
				}

                score_range_t oldScoreRange = currentScoreRange;
                // 回転
				set_rotation(m_targetRotZ + m_rotateTimer);
				currentScoreRange = search_current_score_range();
				
                if(currentScoreRange != oldScoreRange)
                {
					CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_roulette);
				}

                if(is_break)
				{
					break;
				}

				m_rotateTimer -= rotateSpeed * Util.deltaTime;
				yield return null;
			}

			yield return new WaitForSeconds(0.25f);
			m_labelTalk.text = LocalizationManager.Get("PUZZLE_LASTBONUS_SKL_TALK_AFTER");

			CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_bonus_get);
			if(m_targetScoreOrigin < 2000000)
			{
				m_objGetScore.SetActive(true);
				
				ulong score = UiScore.Value;
				float add_score = 0.0f;
				// The rate is at least a fifth of the target per second, so the count-up takes at
				// most about five seconds, e.g. a 100,000 target runs at 20,000 per second or
				// faster.
				float addSpeed = Mathf.Max(m_scoreAddSpeed, m_targetScore / 5.0f);
				while(add_score < m_targetScore)
				{
					add_score += addSpeed * Util.deltaTime;
					bool is_skip = Input.GetMouseButton(0);
					// The final frame sets the exact target, so truncating the float total never
					// leaves the score short.
					if(is_skip || add_score >= m_targetScore)
					{
						UiScore.Set(score + (ulong)m_targetScore);
						break;
					}
					
					UiScore.Set(score + (ulong)add_score);
					yield return null;
				}
			}
			else	// 残り時間UP
			{
				m_labelTalk.text = LocalizationManager.Get("PUZZLE_LASTBONUS_TIME_GET");
				
				// The seconds are the encoded value minus 2,000,000. They set the game timer
				// immediately and play continues with that time.
				float time = m_targetScore - 2000000;
        		UiGameTimer.Timer = time;
        		UiGameTimer.SetImmediate();
				
				PuzzleSequence.ContinuePlay(time);
			}

			m_buttonOK.isEnabled = true;
		}
		
		private void set_rotation(float in_rotZ)
		{
			m_rouletteRoot.transform.rotation = Quaternion.Euler(0, 0, in_rotZ);
		}
		
        private score_range_t search_current_score_range()
        {
            foreach (score_range_t scoreRange in m_scoreRangeArray)
            {
                float min = scoreRange.m_anchor0.transform.rotation.eulerAngles.z;
                float max = scoreRange.m_anchor1.transform.rotation.eulerAngles.z;
                // A slot is under the pointer when its anchor0 angle is below 90 and its anchor1
                // angle is above 90.
                if (min < 90.0f && max > 90.0f)
                {
                    return scoreRange;
                }
            }
            
            // 見つからないことは本来あり得ないが
            return m_scoreRangeArray[0];
        }
	}
}
