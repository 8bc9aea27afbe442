using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Saga
{
    /// <summary>Text tables shipped under Resources/I18n, one JSON object of key and text per table.</summary>
    public class I18n
    {
        private static I18n instance;
        private Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

        public static I18n Instance
        {
            get { return instance ?? (instance = new I18n()); }
        }

        public void Load(string _table)
        {
            if (IsLoaded(_table)) return;
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "I18n", _table + ".json");
            tables[_table] = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        }

        public bool IsLoaded(string _table)
        {
            return tables.ContainsKey(_table);
        }

        /// <summary>The text of the key; the key itself when the table has none.</summary>
        public string t(string _key, string _table)
        {
            Load(_table);
            return tables[_table].TryGetValue(_key, out var text) ? text : _key;
        }
    }
}
