/*
 * A pinball piece spawned by the pinball board. It stays still until the board launches it through
 * ForceMoveStart, or until it is flicked directly, in which case it also reports itself to the
 * board. Launching moves it to the MiddleLow panel, starts a timer from the all-level pinball
 * span, measures its radius and plays the skill's sound. While the timer runs, each update moves
 * it at the pinball speed, bounces it off the move limits and erases the pieces it sweeps across,
 * scoring them with the skill and combo ratios. When the timer expires, it destroys itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	public class SkillUniquePinball_piece : SkillTouchBoardBase
	{
		[Header("- SkillUniquePinball_piece")]
		public Transform m_center;
		public Transform m_radiusAnchor;

		private SelfDestructionBase m_selfDestruction = null;
		private float m_radius = 0.0f;
		private SkillUniquePinball_board m_board = null;
		private Vector2 m_moveDirection = Vector2.zero;
		private float m_moveTimer = 0.0f;
		/// <summary>
		/// Built from the current skill id with three digits, e.g. id 7 gives "skill_007".
		/// </summary>
		private string m_seStr = string.Empty;

		void Awake()
		{
			m_selfDestruction = GetComponent<SelfDestructionBase>();

			m_seStr = string.Format("skill_{0:d3}", TelrorexComm.currentSkillId);
		}
		
		public void Initialize(SkillUniquePinball_board in_board)
		{
			m_board = in_board;
		}
		
		public void ForceMoveStart()
		{
			init_move_common();
			init_random_move_direction();
		}
		
		public void ForceMoveStart(Vector2 in_moveDirection)
		{
			init_move_common();
			init_move_direction(in_moveDirection);
		}

		protected override void OnPopFromPool()
		{
			base.OnPopFromPool();

			// Zeroing the timer on reuse keeps a pooled piece still until it is launched again.
			m_moveTimer = 0.0f;
		}

		protected override void OnPushToPool()
		{
	 		base.OnPushToPool();
		}

		protected override void OnUpdate()
		{
			// A positive timer is the only thing that marks the piece as moving.
			if(m_moveTimer > 0.0f)
			{
				move_unique_pinball();
			}
		}

		private void init_move_common()
		{
			m_moveTimer = PuzzleSkill.currentAllLevelParam.m_createUniquePinballAllLevelParam.m_pinballSpan;
			// Reparenting frees the piece from the board's spawn point, and the scale is reset
			// after the move.
			transform.parent = SingletonBase<UiManager>.Instance.GetPanel(UiManager.ePanel.MiddleLow).transform;
			transform.localScale = Vector3.one;
			// The radius is the distance between the two transforms. It is used for wall bounces,
			// while erasing uses param.m_radius.
			m_radius = Vector3.Distance(m_center.transform.position, m_radiusAnchor.transform.position);
			SeManagerBase.Play(m_seStr);
		}

		private void init_move_direction(Vector2 in_moveDir)
		{
			m_moveDirection = in_moveDir.normalized;
			// Normalizing a zero or tiny flick gives a zero vector, so those fall back to a random
			// direction; 0.95 squared allows for rounding.
			if(m_moveDirection.sqrMagnitude < 0.95f * 0.95f)
			{
				init_random_move_direction();
			}
		}

		private void init_random_move_direction()
		{
			// Rotates the right vector by an angle picked at random from the default pinball angle
			// array.
			m_moveDirection = (Vector2)(Quaternion.Euler(0, 0, Util.SimpleRandomItem(PuzzlePiece.c_pinball_default_angle_array)) * (Vector3)Vector2.right);
		}

		protected override bool IsForceRelease(Vector2 in_moveDir)
		{
			RuleDefinition.piece_t.pinball_param_t param = RuleDefinition.Instance.m_piece.m_pinballParam;
			bool isForce = (in_moveDir.magnitude >= param.m_flipSensitivity * Util.deltaTime);
			return isForce;
		}
		
		protected override void OnRelease(Vector2 in_moveDir)
		{
			init_move_common();
			init_move_direction(in_moveDir);

			// Telling the board removes this piece from its list, so a board flick cannot launch
			// it again and the finish check runs.
			m_board.ReleasePinballObj(gameObject);
		}

		private void move_unique_pinball()
		{
			RuleDefinition.piece_t.pinball_param_t param = RuleDefinition.Instance.m_piece.m_pinballParam;
			Vector2 oldPosition = (Vector2)transform.position;
			Vector2 newPosition = oldPosition;
			Vector2 move = m_moveDirection * (param.m_speed * Util.deltaTime);
			bool isReflect = false;
			
			newPosition += move;

			// 移動陣に対して自動反射
			if(newPosition.x < UiPosition.MoveLimit.leftTop.position.x + m_radius || newPosition.x > UiPosition.MoveLimit.rightBottom.position.x - m_radius)
			{
				// Only the crossing component flips, so a hit on the left or right wall keeps the
				// vertical motion.
				m_moveDirection.x = -m_moveDirection.x;
				isReflect = true;
			}

			if(newPosition.y > UiPosition.MoveLimit.leftTop.position.y - m_radius || newPosition.y < UiPosition.MoveLimit.rightBottom.position.y + m_radius)
			{
				m_moveDirection.y = -m_moveDirection.y;
				isReflect = true;
			}
			
			newPosition = UiPosition.MoveLimit.Modify(oldPosition, newPosition, m_radius);
			transform.position = newPosition;

			if(isReflect)
			{
				CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_pinball);
			}
			
			// コマの消滅処理
			List<PuzzlePiece> pieceList = PuzzleRiver.GetTouchablePieceList(oldPosition, newPosition, param.m_radius);
			if(pieceList.Count > 0)
			{
				// The score ratio is the skill ratio times the combo ratio from the current combo.
				// The combo then rises by the number of pieces erased.
				float scoreRatio = PuzzleSkill.currentScoreRatioBySkill * RuleDefinition.basic.CalcScoreRatio(1, UiCombo.Count);
				PuzzlePiece.EraseOnSuccessBySkill(pieceList, scoreRatio, PuzzlePiece.eScoreDispType.Individual, 0, true);
				UiCombo.Add(pieceList.Count);
			}

			m_moveTimer -= Util.deltaTime;
			// Expiry plays the clear sound and forces self-destruction.
			if(m_moveTimer <= 0.0f)
			{
				CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_clear);
				m_selfDestruction.ForceDestruction();
			}
		}
	}
}
