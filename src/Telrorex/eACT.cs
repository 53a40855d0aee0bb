namespace Telrorex
{
	/// <summary>
	/// The story acts under the names the puzzle sequence uses for them: ACTn is the act at index
	/// n of PuzzleCutScene.eAct, so ACT5 is the review stage (Revue). The values are of the cut
	/// scene's own type, so they compare with PuzzleCutScene.currentAct.
	/// </summary>
	public static class eACT
	{
		public const PuzzleCutScene.eAct ACT5 = PuzzleCutScene.eAct.Revue;
	}
}
