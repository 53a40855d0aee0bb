/*
 * Board that serves the pinball skill. Awake picks one set of spawn points based on the configured
 * pinball count and subscribes to the board's destruction. Each time the board is taken from the
 * pool, it sets its lifetime to the skill span and spawns one piece at every spawn point, keeping
 * the pieces in a list. A touch that misses layer 17 arms a flick, and the flick launches the
 * nearest listed piece. When the list empties, through board flicks or through pieces calling
 * ReleasePinballObj, the skill impact is forced to finish. On destruction, the remaining pieces
 * launch in random directions.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	public class SkillUniquePinball_board : SkillTouchBoardBase
	{
		[System.Serializable]
		public class create_position_t
		{
			public Transform[] m_transformArray;
		}
		
		[Header("- SkillUniquePinball_board")]
		public create_position_t[] m_createPositionArray;

		private SelfDestructionBase m_selfDestruction = null;
		private create_position_t m_createPosition = null;
		private List<GameObject> m_pinballObjList = new List<GameObject>();
		private bool m_isCheckMove = false;

		void Awake()
		{
			m_selfDestruction = GetComponent<SelfDestructionBase>();
			m_selfDestruction.onDestruction += on_destruction;

			int pinballPieceNum = PuzzleSkill.currentLevelParam.m_createUniquePinballParam.m_pilballNum;
			// The count maps to an index one lower and is clamped to the array, e.g. 3 pinballs
			// pick entry 2, 0 picks entry 0, and too many pick the last entry.
			int index = Mathf.Clamp(pinballPieceNum - 1, 0, m_createPositionArray.Length - 1);
			m_createPosition = m_createPositionArray[index];
		}
		
		/// <summary>
		/// Called both by the board's own flick and by a piece flicked directly, so the finish
		/// check runs whichever way the last piece leaves.
		/// </summary>
		public void ReleasePinballObj(GameObject in_go)
		{
			m_pinballObjList.Remove(in_go);
			if(m_pinballObjList.Count <= 0)
			{
				PuzzleSkill.ForceImpactFinish();
			}
		}

		protected override void OnPopFromPool()
		{
			base.OnPopFromPool();

			m_selfDestruction.timer = PuzzleSkill.currentLevelParam.m_span;

			// ピンボール発射
			GameObject originObj = PuzzleSkill.efcPrefab.m_piece;
			foreach(Transform tfm in m_createPosition.m_transformArray)
			{
				GameObject go = PuzzleContainer.CreateByPool(originObj, PoolManager.ePOOL_TYPE.OBJECT, tfm);
				// Pieces are created under the spawn transform, so resetting the local position
				// and scale puts each one exactly on its spawn point.
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;

				SkillUniquePinball_piece piece = go.GetComponent<SkillUniquePinball_piece>();
				piece.Initialize(this);

				m_pinballObjList.Add(go);
			}
		}

		protected override void OnPushToPool()
		{
	 		base.OnPushToPool();
		}
		
		protected override void OnTouch()
		{
			Vector2 position = touchOrigin;
			// The mask 1 << 17 selects layer 17 only. A touch landing on such a collider does not
			// arm the board flick.
			Collider2D conflictCollider = Physics2D.OverlapPoint(position, 1 << 17);
			if (conflictCollider == null)
			{
				m_isCheckMove = true;
			}
		}

		protected override void OnMove(Vector2 in_moveDir)
		{
		}

		protected override void OnRelease(Vector2 in_moveDir)
		{
			if(m_isCheckMove && m_pinballObjList.Count > 0)
			{
				GameObject nearestPinballObj = null;
				float nearestDistanceSqr = 0.0f;
				// Linear search on squared distance to the touch start. The first piece seeds the
				// minimum, so there is no need for a sentinel value or a square root.
				for(int i = 0 ; i < m_pinballObjList.Count ; ++ i)
				{
					GameObject pinballObj = m_pinballObjList[i];
					Vector2 pinballPosition = (Vector2)(pinballObj.transform.position);
					float distanceSqr = (pinballPosition - touchOrigin).sqrMagnitude;
					if(i == 0)
					{
						nearestPinballObj = pinballObj;
						nearestDistanceSqr = distanceSqr;
					}
					else
					{
						if(distanceSqr < nearestDistanceSqr)
						{
							nearestPinballObj = pinballObj;
							nearestDistanceSqr = distanceSqr;
						}
					}
				}

				if(nearestPinballObj != null)
				{
					SkillUniquePinball_piece nearestPinballPiece = nearestPinballObj.GetComponent<SkillUniquePinball_piece>();
					nearestPinballPiece.ForceMoveStart(in_moveDir);
					// Removing the launched piece means later flicks pick from the pieces still
					// waiting.
					ReleasePinballObj(nearestPinballObj);
				}

				// The flick is disarmed, so each launch needs a new touch.
				m_isCheckMove = false;
			}
		}

		protected override bool IsForceRelease(Vector2 in_moveDir)
		{
			bool isForce = false;
			
			if(m_isCheckMove)
			{
				var param = RuleDefinition.Instance.m_piece.m_pinballParam;
				// The threshold scales with frame time, which makes it a speed: with sensitivity
				// 1,000 at 60 fps, a move of about 16.7 units in one frame releases.
				isForce = (in_moveDir.magnitude >= param.m_flipSensitivity * Util.deltaTime);
			}

			return isForce;
		}

		private void on_destruction()
		{
			// Each remaining piece is launched randomly before the list is cleared, so none are
			// left unlaunched when the board goes.
			foreach(GameObject pinballObj in m_pinballObjList)
			{
				SkillUniquePinball_piece pinballPiece = pinballObj.GetComponent<SkillUniquePinball_piece>();
				pinballPiece.ForceMoveStart();
			}
			m_pinballObjList.Clear();
		}
	}
}
