/*
 * Adds the se_sys sound-effect cue sheet to the sheets the base manager loads first.
 */
using UnityEngine;
using Framework;
using Framework.sound;

namespace Telrorex {
public class SoundManager : CriSoundManager<sound.eCategory> {
	protected override void makeUpFirstLoadCueSheets () {
		addFirstLoadCueSheet (eKind.SE, sound.SE.eSheetID.se_sys.ToString ());
	}
}

}
