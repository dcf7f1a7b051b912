/*
 * Builds the sector and level catalogue from text resources: Data/index lists sectors, each
 * Data/Sectors file lists levels, and each Data/Levels file becomes command strings for
 * LevelLoader. Load fills the static lists and sets current; Choose switches it by ID.
 */
using UnityEngine;
using System.Collections;

public static class LevelDatabase {

	public class Sector {
		public string ID;
		public Color32 color;
		public int minScore;
		public string name;

		/// <summary>
		/// Reads characters 1 to 6, skipping the first, so "#FF8000" gives 255, 128, 0 with alpha
		/// 255.
		/// </summary>
		public Sector(string id, string hexColor, int score, string sectorName){
			this.ID = id;
			this.color = new Color32(byte.Parse(hexColor.Substring(1,2), System.Globalization.NumberStyles.HexNumber),
									 byte.Parse(hexColor.Substring(3,2), System.Globalization.NumberStyles.HexNumber),
									 byte.Parse(hexColor.Substring(5,2), System.Globalization.NumberStyles.HexNumber),
									 0xFF);
			this.minScore = score;
			this.name = sectorName;
		}
	}
	public class Level {
		public string ID;
		public Sector sector;
		public string name;
		public ArrayList levelLayout;
		public Level(string id, Sector s, string levelName){
			ID = id;
			sector = s;
			name = levelName;
			levelLayout = new ArrayList();
		}
		/// <summary>
		/// A missing resource leaves levelLayout empty; otherwise it runs from "START 0" through
		/// ROCK, TOKEN and CHECK entries to END with the last row.
		/// </summary>
		public void parse() {
			
			TextAsset levelSrc = Resources.Load<TextAsset>("Data/Levels/" + this.ID);

			if (levelSrc == null) return;

			string[] lines = levelSrc.text.Split(lineBreak);

			float hLoc = 0;
			levelLayout.Add("START 0");
			foreach (string line in lines) {
				bool check = false, half = false;
				int offset = 0;
				string row = string.Empty;
				if (line.Trim().Length == 0) continue;
				while (line[offset] == ' ') offset++;
				if (line[offset] == '!') {
					offset++;
					check = true;
				}
				while (offset < line.Length && line[offset] != ' ') {
					row += line[offset++];
				}
				// '>' steps half a row past the previous one and shifts cells half a column, so
				// after row 4 cells land at 4.5 in columns 0.5, 1.5 and 2.5.
				if (row == ">") {
					half = true;
					hLoc += 0.5f;
				} else {
					hLoc = float.Parse(row);
				}
				offset++;
				float lateral = (half) ? 0.5f : 0;
				float vertical = 0;
				// Caps full rows at four cells; '^' and '_' restart at the first column in depth
				// lane -1 or 1. Example: "!4 #.*" gives ROCK 0.0 4.0 0.0, TOKEN 2.0 4.0 0.0 and
				// CHECK 4.
				while (offset < line.Length && lateral <= 3){
					switch (line[offset]) {
						case '#':
						levelLayout.Add(string.Format("ROCK {0:0.0} {1:0.0} {2:0.0}", lateral, hLoc, vertical)); lateral++;
						break;
						case '*':
						levelLayout.Add(string.Format("TOKEN {0:0.0} {1:0.0} {2:0.0}", lateral, hLoc, vertical)); lateral++;
						break;
						case '^':
						lateral = (half) ? 0.5f : 0;
						vertical = -1;
						break;
						case '_':
						lateral = (half) ? 0.5f : 0;
						vertical = 1;
						break;
						default:
						lateral++;
						break;
					}
					offset++;
				}
				if (check) {
					levelLayout.Add(string.Format("CHECK {0:0}", hLoc));
				}
			}
			levelLayout.Add(string.Format("END {0:0}", hLoc));
		}
	}

	private static char[] lineBreak = new char[]{'\n'};
	private static char[] spaces = new char[] { ' ', '\t' };

	public static ArrayList sectors;
	public static ArrayList levels;
	public static Level current;

	public static void Load() {
		sectors = new ArrayList();
		levels = new ArrayList();

		TextAsset indexSrc = Resources.Load<TextAsset>("Data/index");

		if (indexSrc == null) return;

		string[] parseSectors = indexSrc.text.Split(lineBreak);
		foreach (string sectorLine in parseSectors) {
			// At most four fields, so the name may hold spaces: ID, minimum score, hex color,
			// name.
			string[] sectorAttrs = sectorLine.Split(spaces, 4);
			if (sectorAttrs.Length < 4) continue;
			Sector sector = new Sector(sectorAttrs[0], sectorAttrs[2], int.Parse(sectorAttrs[1]), sectorAttrs[3]);
			sectors.Add(sector);

			TextAsset sectorSrc = Resources.Load<TextAsset>("Data/Sectors/" + sector.ID);

			if (sectorSrc == null) continue;

			string[] parseLevels = sectorSrc.text.Split(lineBreak);
			foreach (string levelLine in parseLevels) {
				string[] levelAttrs = levelLine.Split(spaces, 2);
				if (levelAttrs.Length < 2) continue;
				Level newLevel = new Level(levelAttrs[0], sector, levelAttrs[1]);
				newLevel.parse();
				levels.Add(newLevel);
				// Only set while null, so it keeps the first level ever loaded.
				if (first == null){
					first = newLevel;
				}
			}
		}
		current = first;
	}
	public static Level first = null;

	/// <summary>
	/// An unknown ID leaves current unchanged.
	/// </summary>
	public static void Choose(string ID) {
		foreach (Level level in levels) {
			if (level.ID == ID) {
				current = level;
				return;
			}
		}
	}
}
