/*
 * Shows the score on one of two digit-figure arrays, normal or fever. The score lives in
 * CppTelrorex.PlayData.score rather than in this class, and every change goes through set, which
 * writes the value and redraws the active array. set_fever switches which array is active, hides
 * the other one's root and redraws the current score, so toggling fever keeps the number.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	//! スコア
	public class UiScore : SingletonBase<UiScore>
	{
		public UiFigure[] m_normalArray;		//!< 各桁の数字
		[Space(8)]
		public UiFigure[] m_feverArray;		//!< 各桁の数字

		UiFigure[] m_activeFigureArray;
			
		//! スコア値
		public static ulong Value
		{
			// Returns 0 when no instance exists.
			get { return UiScore.Instance!=null ? UiScore.Instance.score_value : 0ul; }
		}
		
		//! スコアの期待地
		public static ulong ExpectationValue
		{
			get
			{
				//! スコアの期待地
				GameExtension game_extension = TelrorexComm.networkData.gameExtension;
				int itemScoreUpParam = TelrorexComm.networkData.gameStartData.GetRoomImpactParam(RoomDef.eItemParamType.ScoreUp);
				ulong nowScore = UiScore.Value;
				// The level and room-item bonuses are in thousandths and the item score-up
				// parameter is in hundredths, each truncated. Example: score 1000, level 50, item
				// 20, score-up 10 gives 1000 + 50 + 20 + 100 = 1170.
				ulong levelBonus    = (ulong)( (long)nowScore * (long)game_extension.level_bonus_percent )/1000;
				ulong roomItemBonus = (ulong)( (long)nowScore * (long)game_extension.item_bonus_percent  )/1000;
				ulong itemScoreBonus = (ulong)( (long)nowScore * (long)itemScoreUpParam )/100;
				ulong score_expectation = nowScore + levelBonus + roomItemBonus + itemScoreBonus;

				return score_expectation;
			}
		}
		
		//! スコア値
		ulong score_value
		{
			set{ CppTelrorex.PlayData.score = value; }
			get{ return CppTelrorex.PlayData.score; }
		}

		//! 起動時のメソッド.
		protected override void OnSingletonAwake()
		{
			// Resets the shared score at startup, initializes both arrays and starts in normal
			// mode.
			score_value = 0ul;

			System.Array.ForEach(m_normalArray
									, (e) =>
									{
										e.Initialize();
									} );
			
			System.Array.ForEach(m_feverArray
									, (e) =>
									{
										e.Initialize();
									} );
			
			set_fever(false);
		}


		//! 破棄時のメソッド.
		protected override void OnSingletonDestroy()
		{
		}

		
		//-------------------------------------------------------
		void Start()
		{
		}

		//! 毎フレーム呼ばれる
		void Update()
		{
		}
		
		//-------------------------------------------------------
		public static void Set(ulong score)
		{
			// Set and Add are ignored without an instance, but SetFever needs one.
			if( UiScore.Instance != null ){
				UiScore.Instance.set(score);
			}
		}
		
		public static void Add(ulong add_score)
		{
			if( UiScore.Instance != null ){
				UiScore.Instance.add(add_score);
			}
		}

		public static void SetFever(bool in_onoff)
		{
			SingletonBase<UiScore>.Instance.set_fever(in_onoff);
		}

		void set(ulong in_score)
		{
			score_value = in_score;
			set_active_figure(score_value);
		}
		
		void add(ulong in_addScore)
		{
			set(score_value + in_addScore);
		}

		void set_fever(bool in_onoff)
		{
			UiFigure[] inactiveFigureArray = null;
			if (in_onoff) {
				m_activeFigureArray = m_feverArray;
				inactiveFigureArray = m_normalArray;
			}else{
				m_activeFigureArray = m_normalArray;
				inactiveFigureArray = m_feverArray;
			}
			System.Array.ForEach(inactiveFigureArray
									, (e) =>
									{
										e.m_rootObj.SetActive(false);
									} );
			set_active_figure(score_value);
		}


		void set_active_figure(ulong in_score)
		{
			UiFigure.SetFigureArray( m_activeFigureArray, in_score );
		}
	}
}
