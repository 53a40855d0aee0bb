namespace Telrorex
{
	/// <summary>
	/// The background animation kinds under the names the puzzle sequence uses for them. INTRO is
	/// the story (fairy tale) animation, whose introduction shows the story board with the story
	/// title; the values are of PuzzleCutScene's own type, so they compare with
	/// PuzzleCutScene.currentBgAnimType.
	/// </summary>
	public static class ePuzzleBgAnimType
	{
		public const PuzzleCutScene.BgAnimType INTRO = PuzzleCutScene.BgAnimType.FairyTale;
	}
}
