// Stand-in for CriAtomCueSheet (CRIWARE ADX2 for Unity): a cue sheet that CriAtom.AddCueSheet added.
public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}
