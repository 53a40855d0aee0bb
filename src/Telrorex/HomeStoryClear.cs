/*
 * A story-clear window that shows the fairytale and character names from the clear result's review
 * stage info. Preparation waits each frame until HomeStatics and HomeResultManager instances both
 * exist.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
  public class HomeStoryClear : UiWindow
  {
		[SerializeField]
		UILabel						_labelFairyTale;
		[SerializeField]
		UILabel						_labelCharacter;

    protected override void UiAwake()
    {
      base.UiAwake();
    }

    protected override void onStartPreparing()
    {
      StartCoroutine( co_Prepare() );
    }

		protected override void UiStart()
		{
			ReviewStageInfo reviewStageInfo = HomeResultManager.Instance.reviewStageInfo;
			_labelFairyTale.text = reviewStageInfo.fairytale_name;
			_labelCharacter.text = reviewStageInfo.character_name;
		}

    private System.Collections.IEnumerator co_Prepare()
    {
			while( HomeStatics.Instance == null || HomeResultManager.Instance == null ) yield return null;

      // Set only after both singletons are available.
      selfPrepared = true;
    }
  }
	
}
