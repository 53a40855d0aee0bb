using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The audience in front of the stage: InitActiveAudience sets how many of its groups come
	/// (the rest stay away), Begin starts them cheering and End stops them.
	/// </summary>
	public class UiAudience : SingletonBase<UiAudience>
	{
		public Animator[] m_audienceArray = new Animator[0];

		int m_activeNum;

		public static void InitActiveAudience( int in_num )
		{
			if( !Exists )
			{
				return;
			}
			Animator[] audience_array = Instance.m_audienceArray;
			Instance.m_activeNum = Mathf.Clamp( in_num, 0, audience_array.Length );
			for( int i = 0; i < audience_array.Length; ++i )
			{
				if( audience_array[i] != null )
				{
					audience_array[i].gameObject.SetActive( i < Instance.m_activeNum );
				}
			}
		}

		public static void Begin()
		{
			set_trigger( "begin" );
		}

		public static void End()
		{
			set_trigger( "end" );
		}

		static void set_trigger( string in_trigger )
		{
			if( !Exists )
			{
				return;
			}
			for( int i = 0; i < Instance.m_activeNum; ++i )
			{
				Animator animator = Instance.m_audienceArray[i];
				if( animator != null )
				{
					animator.SetTrigger( in_trigger );
				}
			}
		}
	}
}
