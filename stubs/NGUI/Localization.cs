// Stand-in for NGUI's Localization and UILocalize: texts from Resources "Localization" (CSV "KEY,English,Korean").
using System.Collections.Generic;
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
        string[] lines = asset.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        mLanguages = new List<string>(lines[0].Split(',')[1..]);
        mDictionary = new Dictionary<string, string[]>();
        for (int r = 1; r < lines.Length; r++)
        {
            string[] row = lines[r].Split(',');
            mDictionary[row[0]] = row[1..];
        }
        return true;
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
