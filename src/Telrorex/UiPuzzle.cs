/*
 * Puzzle-screen UI root that clears the story title on start and places the skill gauge and menu
 * button prefabs on the left and right anchors according to the rule setting. storyTitle is
 * write-only and is ignored when there is no instance or no label.
 */
using UnityEngine;

namespace Telrorex
{
	public class UiPuzzle : Framework.SingletonBase<UiPuzzle>
	{
		public Transform m_left;
		public Transform m_right;

		[Space(8)]
		public UILabel m_storyTitleLabel;

		public static string storyTitle
		{
			set {
				if (UiPuzzle.Instance != null && Instance.m_storyTitleLabel != null) {
					Instance.m_storyTitleLabel.text = value;
				}
			}
		}

		//! 起動時のメソッド.
		protected override void OnSingletonAwake()
		{
			if(m_storyTitleLabel != null){
				m_storyTitleLabel.text = string.Empty;
			}

			// スキル配置に合わせて配置場所を変更
			if(Framework.SingletonBase<Telrorex.RuleManager>.Instance == null){return;}
			if(Framework.SingletonBase<Telrorex.PuzzleContainer>.Instance == null){return;}
			var skillGaugeParent = m_left;
			var menuButtonParent = m_right;
			// Left puts the skill gauge under m_left and the menu button under m_right. Any other
			// value swaps them.
			if (Telrorex.RuleManager.skillButtonPosition != Telrorex.RuleManager.eButtonPosition.Left) {
				skillGaugeParent = m_right;
				menuButtonParent = m_left;
			}

			Telrorex.PuzzleContainer.Create(Telrorex.PuzzleContainer.ePrefab.UiSkillGauge, skillGaugeParent);
			Telrorex.PuzzleContainer.Create(Telrorex.PuzzleContainer.ePrefab.UiMenuButton, menuButtonParent);
		}
		
		
		//! 破棄時のメソッド.
		protected override void OnSingletonDestroy() {
		}
	}
}
