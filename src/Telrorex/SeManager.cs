/*
 * Connects the sound.SE lookup tables to the CriSeManager hooks for sound-effect IDs. GetSEID
 * converts only enum member names and returns 0 otherwise, and cue lookups fall back to the
 * Invalid values.
 */
using UnityEngine;
using Framework;
using Framework.sound;

namespace Telrorex {
public class SeManager : CriSeManager<sound.eSE_ID> {
	public override int GetSEID (string id_name) {
		int result = 0;
		if (!string.IsNullOrEmpty (id_name)) {
			int id = 0;
			if (!int.TryParse (id_name, out id)) {
				try {
					result = (int) System.Enum.Parse (typeof (sound.eSE_ID), id_name);
				} catch {}
			}
		}
		return result;
	}
	public override int GetCueID (int id) {
		sound.SE.Cues.Params param = sound.SE.Cues.GetParam ((sound.eSE_ID)id);
		return null != param ? param.ID : sound.SE.Cues.InvalidID;
	}
	public override string GetCueName (int id) {
		sound.SE.Cues.Params param = sound.SE.Cues.GetParam ((sound.eSE_ID)id);
		return null != param ? param.Name : sound.SE.Cues.InvalidName;
	}
	public override string GetCueSheetName (int id) {
		// Every ID goes straight to SE.SheetNames.Query, with no separate None check.
		return sound.SE.SheetNames.Query((sound.eSE_ID)id);
	}
}
}
