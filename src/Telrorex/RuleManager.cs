/*
 * Singleton holding puzzle rule settings: game time, permitted items, fever gauge gain per piece,
 * and a rule definition asset loaded on first use from m_ruleDefinitionFile. The static accessors
 * go through Instance and return null or 0 when no instance exists, and setting the fever value
 * then does nothing. The skill button position is stored in PlayerPrefs instead of on the
 * instance, so it persists between sessions and works without an instance.
 */
namespace Telrorex
{
	using System;
	using UnityEngine;
	using Telrorex.Network;
	using Framework;


	////////////////////////////////////////////////////////////////////////////
	public class RuleManager : SingletonBase<RuleManager> {
		public enum eSkillButtonPosition 
		{ 
			Left,
			Right,
		};

		/// <summary>
		/// The skill button positions under the name the puzzle UI compares with; the values are
		/// eSkillButtonPosition's, so they compare with skillButtonPosition.
		/// </summary>
		public static class eButtonPosition
		{
			public const eSkillButtonPosition Left = eSkillButtonPosition.Left;
		}

		public string m_ruleDefinitionFile;             // ルール定義のファイルパス
		public float m_gameTime;                        // ゲーム いんしょく時間
		public GameDef.ePUZZLE_ITEM[] m_useItemArray;   // 使用アイテム定義

        /// <summary>
        /// Read and written only through the static addFeverGaugeAmountPerPiece property.
        /// </summary>
        private float m_addFeverGaugeAmountPerPiece;

		private RuleDefinition m_ruleDefinition;		// ルールデータ

		private static readonly string c_skillButtonPositionKey = "SKILL_BUTTON_POSITION";

		#region プロパティ
		public static RuleDefinition ruleDefinition{
			get {
				return (RuleManager.Instance != null) ? RuleManager.Instance.rule_definition : null;
			}
		}

		private RuleDefinition rule_definition {
			get {
				if (m_ruleDefinition == null) {
					// Loaded once and then cached; if the load returns null, the next access tries
					// again.
					m_ruleDefinition = ResourceLoader.Load<RuleDefinition>(m_ruleDefinitionFile);
				}
				return m_ruleDefinition;
			}
		}
        public static float addFeverGaugeAmountPerPiece
        {
            get{
                return (RuleManager.Instance != null) ? RuleManager.Instance.m_addFeverGaugeAmountPerPiece : 0f;
            }
            
            set{
                if(RuleManager.Instance != null){
                    RuleManager.Instance.m_addFeverGaugeAmountPerPiece = value;
                }
            }
        }

		public static eSkillButtonPosition skillButtonPosition{
			get{
				// Falls back to Right when no value has been saved under c_skillButtonPositionKey.
				eSkillButtonPosition ret = (eSkillButtonPosition)PlayerPrefs.GetInt(c_skillButtonPositionKey, (int)eSkillButtonPosition.Right);
				return ret;
			}

			set{
				PlayerPrefs.SetInt(c_skillButtonPositionKey, (int)value);
			}
		}
		#endregion


		#region MonoBehaviour関数
		void Start () {
		}
		
		void Update () {
		}
		#endregion


		#region 公開関数
		// 指定アイテムが使用アイテムかを調べる
		public static bool IsUseItem(GameDef.ePUZZLE_ITEM in_item_id){
			// Hands off to the instance's linear search of m_useItemArray.
			return SingletonBase<RuleManager>.Instance.is_use_item(in_item_id);
		}
		#endregion


		#region SingletonBase 実装
		protected override void OnSingletonAwake(){
		}
		
		protected override void OnSingletonDestroy(){
		}
		#endregion


		#region 非公開関数
		// 指定アイテムが使用アイテムかを調べる
		private bool is_use_item(GameDef.ePUZZLE_ITEM in_item_id){
			// FindIndex returns -1 when the item is not in the array, so the result is true only
			// if some entry matches.
			return Array.FindIndex(m_useItemArray, (GameDef.ePUZZLE_ITEM item_id) => item_id == in_item_id) >= 0;
		}
		#endregion
	}
}
