namespace Framework
{
	/// <summary>
	/// LongIntegerAnimator for an int: shows the number on the label of its object and counts it up (or
	/// down) to a new value over m_duration seconds.
	/// </summary>
	public class IntegerAnimator : LongIntegerAnimator
	{
		public new int Value
		{
			get { return (int)base.Value; }
			set { base.Value = value; }
		}

		/// <summary>Counts from the shown value to in_end.</summary>
		public void Begin(int in_end)
		{
			base.Begin(in_end);
		}
	}
}
