using System;
using System.Collections.Generic;


namespace Utilities
{
	public interface IGetText
	{
		string GetText (string key);
	}

	public interface IReloadText
	{
		void ReloadText (IGetText iRes);
	}

	/// <summary>
	/// Texts of several languages. A language table is one "key=value" per line, "\n" in a value
	/// stands for a line break, and the key "Language" names the table's culture (e.g. "zh-CN").
	/// </summary>
	public class TextResource : IGetText
	{
		public const string LanguageKey = "Language";

		readonly Dictionary<string, Dictionary<string, string>> _Tables = new Dictionary<string, Dictionary<string, string>> ();
		Dictionary<string, string> _Current;
		string _Language;

		public string Language {
			get { return _Language; }
			set {
				_Language = value;
				_Tables.TryGetValue (value, out _Current);
			}
		}

		public void AddLanguage (string languageText)
		{
			var table = new Dictionary<string, string> ();
			foreach (var line in languageText.Split ('\n')) {
				int split = line.IndexOf ('=');
				if (split <= 0) {
					continue;
				}
				table [line.Substring (0, split)] = line.Substring (split + 1).TrimEnd ('\r').Replace ("\\n", "\n");
			}
			_Tables [table [LanguageKey]] = table;
			if (_Language != null) {
				Language = _Language;
			}
		}

		/// <summary>
		/// A key that the selected language lacks is returned as it is, so a missing text shows up.
		/// </summary>
		public string GetText (string key)
		{
			string text;
			if (_Current != null && _Current.TryGetValue (key, out text)) {
				return text;
			}
			return key;
		}
	}
}
