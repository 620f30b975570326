// Stand-in for CSVReader, the CSV reader of a third-party visual-novel package that no registry
// serves. Written from how the game's scripts call it.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSVReader
{
	/// <summary>
	/// For each column after the first, a dictionary named by that column's header cell, mapping
	/// the first column's key to the cell.
	/// </summary>
	public static Dictionary<string, Dictionary<string, string>> Generate_Localized_Dictionary(TextAsset source)
	{
		var result = new Dictionary<string, Dictionary<string, string>>();
		List<string> header = null;
		foreach (string raw in source.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Length == 0) continue;
			List<string> cells = SplitLine(line);
			if (header == null)
			{
				header = cells;
				for (int i = 1; i < header.Count; i++) result[header[i]] = new Dictionary<string, string>();
				continue;
			}
			for (int i = 1; i < header.Count; i++) result[header[i]][cells[0]] = i < cells.Count ? cells[i] : "";
		}
		return result;
	}

	// Quoted cells may hold commas and doubled quotes.
	static List<string> SplitLine(string line)
	{
		var cells = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else if (c == '"') quoted = false;
				else cell.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
			else cell.Append(c);
		}
		cells.Add(cell.ToString());
		return cells;
	}
}
