// Stand-in for NGUI's Localization and UILocalize: texts from Resources "Localization" (CSV "KEY,English,Korean").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> mDictionary;
    static List<string> mLanguages;
    static string mLanguage = "English";

    public static string language
    {
        get { return mLanguage; }
        set
        {
            mLanguage = value;
            UILocalize.list.RemoveAll(l => l == null);
            foreach (UILocalize loc in UILocalize.list.ToArray()) if (loc.enabled) loc.OnLocalize();
        }
    }

    public static string Get(string key)
    {
        string[] vals;
        if (key == null || !Load() || !mDictionary.TryGetValue(key, out vals)) return key;
        int i = mLanguages.IndexOf(mLanguage);
        string s = i >= 0 && i < vals.Length ? vals[i] : null;
        return string.IsNullOrEmpty(s) ? (vals.Length > 0 ? vals[0] : key) : s;
    }

    static bool Load()
    {
        if (mDictionary != null) return true;
        TextAsset asset = Resources.Load("Localization") as TextAsset;
        if (asset == null) return false;
        List<List<string>> rows = ReadCSV(asset.text.TrimStart('\uFEFF'));
        if (rows.Count == 0) return false;
        mLanguages = rows[0].GetRange(1, rows[0].Count - 1);
        mDictionary = new Dictionary<string, string[]>();
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            string key = row[0].Trim();
            if (key.Length == 0) continue;
            string[] vals = new string[row.Count - 1];
            for (int i = 1; i < row.Count; i++) vals[i - 1] = row[i].Replace("\\n", "\n");
            mDictionary[key] = vals;
        }
        return true;
    }

    // Rows of fields; a double-quoted field may hold commas, line breaks and "" for a quote.
    static List<List<string>> ReadCSV(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i <= text.Length; i++)
        {
            char c = i < text.Length ? text[i] : '\n';
            if (quoted && i < text.Length)
            {
                if (c != '"') sb.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { sb.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(sb.ToString()); sb.Length = 0; }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(sb.ToString()); sb.Length = 0;
                if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
                row = new List<string>();
            }
            else sb.Append(c);
        }
        return rows;
    }
}

public class UILocalize : MonoBehaviour
{
    internal static readonly List<UILocalize> list = new List<UILocalize>();
    public string key;

    void OnEnable() { list.Add(this); OnLocalize(); }
    void OnDisable() { list.Remove(this); }
    void Start() { OnLocalize(); }

    internal void OnLocalize()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null && !string.IsNullOrEmpty(key)) lbl.text = Localization.Get(key);
    }
}
