/// <summary>
/// Debug switches in four groups, each switch named by an enum value and off until set (the
/// debug settings screen sets the puzzle ones). DipSwitchTelrorexExtensions reads them as .On().
/// </summary>
public class DipSwitchTelrorex
{
	public enum eDIP_MYPAGE
	{
		FORCE_RANKING_UP,
	}

	public enum eDIP_PUZZLE
	{
		STOP_GAME_TIMER,
	}

	public enum eDIP_TUTORIAL
	{
	}

	public enum eDIP_NETWORK
	{
	}

	/// <summary>The switches of one group: their values and their names.</summary>
	public class Group
	{
		readonly System.Type m_enumType;
		readonly System.Collections.Generic.HashSet<int> m_on = new System.Collections.Generic.HashSet<int>();

		public Group(System.Type in_enumType)
		{
			m_enumType = in_enumType;
		}

		public bool this[int in_index]
		{
			get { return m_on.Contains(in_index); }
			set
			{
				if (value)
				{
					m_on.Add(in_index);
				}
				else
				{
					m_on.Remove(in_index);
				}
			}
		}

		public string GetName(int in_index)
		{
			return System.Enum.GetName(m_enumType, in_index);
		}
	}

	public static readonly DipSwitchTelrorex Instance = new DipSwitchTelrorex();

	readonly Group _mypageDip = new Group(typeof(eDIP_MYPAGE));
	public readonly Group _puzzleDip = new Group(typeof(eDIP_PUZZLE));
	readonly Group _tutorialDip = new Group(typeof(eDIP_TUTORIAL));
	readonly Group _networkDip = new Group(typeof(eDIP_NETWORK));

	public bool this[eDIP_MYPAGE in_dip]
	{
		get { return _mypageDip[(int)in_dip]; }
	}

	public bool this[eDIP_PUZZLE in_dip]
	{
		get { return _puzzleDip[(int)in_dip]; }
		set { _puzzleDip[(int)in_dip] = value; }
	}

	public bool this[eDIP_TUTORIAL in_dip]
	{
		get { return _tutorialDip[(int)in_dip]; }
	}

	public bool this[eDIP_NETWORK in_dip]
	{
		get { return _networkDip[(int)in_dip]; }
	}
}
