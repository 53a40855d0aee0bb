namespace Framework
{
	/// <summary>
	/// Per-opening settings of a UI, given to UiManager.CreateDialog or CommandOption. They change
	/// only what is drawn behind the UI, and this build draws nothing.
	/// </summary>
	public class UiRuntimeOption
	{
		/// <summary>
		/// The wall behind a UI that takes the touches meant for the UIs under it. Its background
		/// dims the screen unless HideBackground is set; the wall stops touches either way.
		/// </summary>
		public class UntouchableWallParam
		{
			public bool HideBackground = false;
		}

		private readonly UntouchableWallParam m_untouchableWall = new UntouchableWallParam();

		public UntouchableWallParam UntouchableWall
		{
			get { return m_untouchableWall; }
		}
	}
}
