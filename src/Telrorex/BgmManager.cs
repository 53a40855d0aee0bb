/*
 * Connects the sound.BGM lookup tables to the CriBgmManager hooks. It turns an eBGM_ID number into
 * a cue number, cue name and cue-sheet name, and falls back to the Invalid values when the table
 * has no entry.
 */
using UnityEngine;
using Framework;
using Framework.sound;

namespace Telrorex {
public class BgmManager : CriBgmManager<sound.eBGM_ID> {
	/// <summary>
	/// Only enum member names are converted; empty, numeric or unknown strings all return 0.
	/// </summary>
	public override int GetBGMID (string id_name) {
		int result = 0;
		if (!string.IsNullOrEmpty (id_name)) {
			int id = 0;
			if (!int.TryParse (id_name, out id)) {
				try {
					result = (int) System.Enum.Parse (typeof (sound.eBGM_ID), id_name);
				} catch {}
			}
		}
		return result;
	}
	public override int GetCueID (int id) {
		sound.BGM.Cues.Params param = sound.BGM.Cues.GetParam((sound.eBGM_ID)id);
		return null != param ? param.ID : sound.BGM.Cues.InvalidID;
	}
	public override string GetCueName (int id) {
		sound.BGM.Cues.Params param = sound.BGM.Cues.GetParam((sound.eBGM_ID)id);
		return null != param ? param.Name : sound.BGM.Cues.InvalidName;
	}
	public override string GetCueSheetName (int id) {
		if (!id.Equals (sound.eBGM_ID.None))
			return sound.BGM.SheetNames.Query((sound.eBGM_ID)id);
		else return null;
	}
}
}
