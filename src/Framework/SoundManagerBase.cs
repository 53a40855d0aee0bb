using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// What all sound shares: the volume of each eKind and the CRI cue sheets. The volume in use (Set) and the
	/// saved one (Save) are apart: a volume set and never saved is lost with the process. Before any Set, the
	/// volume in use is the saved one, or 1 when nothing was saved.
	/// </summary>
	public abstract class SoundManagerBase : MonoBehaviour
	{
		/// <summary>
		/// Cue sheet files lie at root/kind/sheet.acb and .awb, kind as eKind names it.
		/// </summary>
		public static readonly string soundFileRoot = "Assets/Application/AssetBundleRes/Sound";

		private static readonly string keyVolumePrefix = "sound_volume_";
		private const float DEFAULT_VOLUME = 1f;

		private static readonly Dictionary<eKind, float> s_volumes = new Dictionary<eKind, float>();

		/// <summary>
		/// The volumes in use start again from the saved ones whenever a sound manager starts.
		/// </summary>
		protected virtual void Awake()
		{
			s_volumes.Clear();
		}

		public static float GetKindVolume(eKind in_kind)
		{
			float volume;
			if (!s_volumes.TryGetValue(in_kind, out volume))
			{
				volume = DEFAULT_VOLUME;
				string saved = SystemFunction.LoadString(keyVolumePrefix + in_kind, string.Empty);
				float parsed;
				if (float.TryParse(saved, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
				{
					volume = Mathf.Clamp01(parsed);
				}
				s_volumes[in_kind] = volume;
			}
			return volume;
		}

		/// <summary>
		/// Sound played from now on uses it; a BGM that plays takes it on its next frame.
		/// </summary>
		public static void SetKindVolume(eKind in_kind, float in_volume)
		{
			s_volumes[in_kind] = Mathf.Clamp01(in_volume);
		}

		/// <summary>
		/// Saves the volume in use.
		/// </summary>
		public static void SaveKindVolume(eKind in_kind)
		{
			SaveKindVolume(in_kind, GetKindVolume(in_kind));
		}

		public static void SaveKindVolume(eKind in_kind, float in_volume)
		{
			SystemFunction.SaveString(keyVolumePrefix + in_kind, Mathf.Clamp01(in_volume).ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The file path of a cue sheet without its extension; the files are path + ".acb" and path + ".awb".
		/// </summary>
		public static string GetSoundFilePath(eKind in_kind, string in_cueSheetName)
		{
			return soundFileRoot + "/" + in_kind + "/" + in_cueSheetName;
		}

		/// <summary>
		/// Hands a cue sheet to CRI unless it has it already. Its files must be in place by then (loaded by
		/// whoever needs the sheet, or part of the fixed data).
		/// </summary>
		public static void LoadCueSheet(eKind in_kind, string in_cueSheetName)
		{
			if (string.IsNullOrEmpty(in_cueSheetName) || CriAtom.GetCueSheet(in_cueSheetName) != null)
			{
				return;
			}
			string path = GetSoundFilePath(in_kind, in_cueSheetName);
			CriAtom.AddCueSheet(in_cueSheetName, path + ".acb", path + ".awb");
		}
	}
}
