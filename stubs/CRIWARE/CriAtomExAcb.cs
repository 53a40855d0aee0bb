// Stand-in for CriAtomExAcb (CRIWARE ADX2 for Unity), the cue data of a cue sheet. Here it knows only which
// cue sheet it belongs to; it holds no cues, so any cue name is taken as one of its cues.
public class CriAtomExAcb
{
	internal readonly string cueSheetName;

	internal CriAtomExAcb(string cueSheetName)
	{
		this.cueSheetName = cueSheetName;
	}
}
