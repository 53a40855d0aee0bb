// Stand-in for CriAtom, the cue sheet registry of CRIWARE ADX2 (CRI's audio library) for Unity. A cue sheet
// here is only its name and file paths: no file is read, and nothing sounds. CriAtomHost shows what it keeps.
using System.Collections.Generic;

public static class CriAtom
{
	internal static readonly Dictionary<string, CriAtomCueSheet> cueSheets = new Dictionary<string, CriAtomCueSheet>();

	/// <summary>
	/// Adds the cue sheet (a sheet of the same name is replaced).
	/// </summary>
	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile)
	{
		CriAtomCueSheet sheet = new CriAtomCueSheet();
		sheet.name = name;
		sheet.acbFile = acbFile;
		sheet.awbFile = awbFile;
		sheet.acb = new CriAtomExAcb(name);
		cueSheets[name] = sheet;
		return sheet;
	}

	/// <summary>
	/// Null when no cue sheet of that name was added.
	/// </summary>
	public static CriAtomCueSheet GetCueSheet(string name)
	{
		CriAtomCueSheet sheet;
		return name != null && cueSheets.TryGetValue(name, out sheet) ? sheet : null;
	}

	/// <summary>
	/// Null when no cue sheet of that name was added.
	/// </summary>
	public static CriAtomExAcb GetAcb(string cueSheetName)
	{
		CriAtomCueSheet sheet = GetCueSheet(cueSheetName);
		return sheet != null ? sheet.acb : null;
	}
}
