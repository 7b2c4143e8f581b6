// Stand-in for I2 Localization (Inter Illusion): LocalizationManager reading the game's language CSV (embedded resource "I2Languages.csv").
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		const string ResourceName = "I2Languages.csv";

		static string currentLanguage = "English";
		// term -> (language -> text)
		static Dictionary<string, Dictionary<string, string>> terms;

		public static string CurrentLanguage
		{
			get { return currentLanguage; }
			// This stub stores any name as given and updates nothing, unlike I2 Localization,
			// whose setter takes only a language its sources support and then localizes the loaded
			// objects again.
			set { currentLanguage = value; }
		}

		public static string GetTermTranslation(string term)
		{
			if (terms == null) terms = Load();
			Dictionary<string, string> row;
			if (term == null || !terms.TryGetValue(term, out row)) return term;
			string text;
			if (currentLanguage != null && row.TryGetValue(currentLanguage, out text) && text != "") return text;
			if (row.TryGetValue("English", out text) && text != "") return text;
			return term;
		}

		static Dictionary<string, Dictionary<string, string>> Load()
		{
			Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>();
			string csv = ReadResource();
			if (csv == null) return result;
			List<List<string>> rows = ParseCsv(csv);
			if (rows.Count == 0) return result;
			List<string> header = rows[0];
			for (int r = 1; r < rows.Count; r++) {
				List<string> row = rows[r];
				if (row.Count == 0 || row[0] == "") continue;
				Dictionary<string, string> texts = new Dictionary<string, string>();
				for (int c = 1; c < header.Count && c < row.Count; c++) texts[header[c]] = row[c];
				result[row[0]] = texts;
			}
			return result;
		}

		static string ReadResource()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				if (assembly.IsDynamic) continue;
				if (Array.IndexOf(assembly.GetManifestResourceNames(), ResourceName) < 0) continue;
				using (Stream stream = assembly.GetManifestResourceStream(ResourceName))
				using (StreamReader reader = new StreamReader(stream, Encoding.UTF8)) {
					return reader.ReadToEnd();
				}
			}
			return null;
		}

		// RFC 4180 CSV: quoted fields may hold commas, line breaks and "" for a quote.
		static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char ch = text[i];
				if (quoted) {
					if (ch != '"') field.Append(ch);
					else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else quoted = false;
				} else if (ch == '"') {
					quoted = true;
				} else if (ch == ',') {
					row.Add(field.ToString());
					field.Length = 0;
				} else if (ch == '\n' || ch == '\r') {
					if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					row.Add(field.ToString());
					field.Length = 0;
					rows.Add(row);
					row = new List<string>();
				} else {
					field.Append(ch);
				}
			}
			if (field.Length > 0 || row.Count > 0) {
				row.Add(field.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
