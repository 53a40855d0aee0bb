/*
 * Maps each background-music ID to its audio cue name, cue number and cue-sheet name.
 * Cues.GetParam reads a fixed table by position, using the ID minus one as the index.
 * SheetNames.Query picks a sheet name from eSheetID by that same position, so ID 1 lines up with
 * table entry 0 and with sheet bgm_audition. The table and eSheetID are listed in the same order,
 * and that shared order ties the lookups together. Adding a track therefore means inserting it at
 * the same place in the table, in eSheetID and in Query.
 */
using System.Collections.ObjectModel;
using Framework.sound;

namespace Telrorex {
	namespace sound {
		public static class BGM {
			public static class Cues {
				public static readonly string InvalidName = "Invalid";
				public static readonly int    InvalidID   = -1;
				public class Params {
					private string name;
					private int id;
					public Params (string name, int id) {
						this.name = name; 
						this.id = id; 
					}
					public string Name { get { return this.name; } }
					public int ID { get { return this.id; } }
				}
				
				/// <summary>
				/// Entries are sorted by name, not by cue number, and their position is the lookup
				/// key. For example, entry 4 (bgm_main, cue 101) is returned for the ID whose value
				/// is 5.
				/// </summary>
				private static readonly ReadOnlyCollection<Params> array = new ReadOnlyCollection<Params>(new Params[] {
					new Params ("bgm_audition", 108), 
					new Params ("bgm_audition_get", 109), 
					new Params ("bgm_award_p1", 114), 
					new Params ("bgm_curtain_call", 111),
					new Params ("bgm_main", 101),
					new Params ("bgm_puzzle_fever_j", 107),
					new Params ("bgm_puzzle_fever_w", 104),
					new Params ("bgm_puzzle_j1", 105),
					new Params ("bgm_puzzle_j2", 106),
					new Params ("bgm_puzzle_p1", 113),
					new Params ("bgm_puzzle_w1", 102),
					new Params ("bgm_puzzle_w2", 103),
					new Params ("bgm_tutorial", 110),
					new Params ("bgm_volume_slider", 112)
				});
				/// <summary>
				/// Returns null for None and for any ID past the end of the table. With 14 entries,
				/// an ID above 14 gives an index of 14 or more and is rejected.
				/// </summary>
				public static Params GetParam (eBGM_ID id) {
					int index = (int)id - 1;
					if ((int)eBGM_ID.None == (int)id) return null;
					else if (array.Count <= index) return null;
					else return array[index];
				}
			}
			
			public static class SheetNames {
				public static readonly string InvalidName = "Invalid";
				public static string Query(eBGM_ID id) {
					int index = (int)id;
					// Each test pins index to a single value. The chain maps IDs 1 to 14 onto
					// eSheetID 0 to 13, one below the ID, and anything else to InvalidName.
					if (1 >= index && index >= 1) return eSheetID.bgm_audition.ToString();
					else if (2 >= index && index >= 2) return eSheetID.bgm_audition_get.ToString();
					else if (3 >= index && index >= 3) return eSheetID.bgm_award_p1.ToString();
					else if (4 >= index && index >= 4) return eSheetID.bgm_curtain_call.ToString();
					else if (5 >= index && index >= 5) return eSheetID.bgm_main.ToString();
					else if (6 >= index && index >= 6) return eSheetID.bgm_puzzle_fever_j.ToString();
					else if (7 >= index && index >= 7) return eSheetID.bgm_puzzle_fever_w.ToString();
					else if (8 >= index && index >= 8) return eSheetID.bgm_puzzle_j1.ToString();
					else if (9 >= index && index >= 9) return eSheetID.bgm_puzzle_j2.ToString();
					else if (10 >= index && index >= 10) return eSheetID.bgm_puzzle_p1.ToString();
					else if (11 >= index && index >= 11) return eSheetID.bgm_puzzle_w1.ToString();
					else if (12 >= index && index >= 12) return eSheetID.bgm_puzzle_w2.ToString();
					else if (13 >= index && index >= 13) return eSheetID.bgm_tutorial.ToString();
					else if (14 >= index && index >= 14) return eSheetID.bgm_volume_slider.ToString();
					else return InvalidName;
				}
			}
					/// <summary>
					/// Values start at 0 and double as positions: bgm_main is 4 here and is also
					/// entry 4 of the Cues table.
					/// </summary>
					public enum eSheetID : int {
			bgm_audition = 0,
			bgm_audition_get = 1,
			bgm_award_p1 = 2,
			bgm_curtain_call = 3,
			bgm_main = 4,
			bgm_puzzle_fever_j = 5,
			bgm_puzzle_fever_w = 6,
			bgm_puzzle_j1 = 7,
			bgm_puzzle_j2 = 8,
			bgm_puzzle_p1 = 9,
			bgm_puzzle_w1 = 10,
			bgm_puzzle_w2 = 11,
			bgm_tutorial = 12,
			bgm_volume_slider = 13,

		}
		}
	}
}
