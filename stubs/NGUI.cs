// Stand-in for NGUI, the UI kit the game draws with: the widgets and members the game calls, and Localization
// reading the game's Localization file (NGUI's CSV form: a KEY column, then one column a language).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color effectColor;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;

    /// <summary>Sizes the widget to its sprite's pixels; the atlas is absent, so the size stays.</summary>
    public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIButton : MonoBehaviour
{
    public string normalSprite = string.Empty;
}

/// <summary>Lays its active children out in cells, in order, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? index % maxPerLine : index, y = maxPerLine > 0 ? index / maxPerLine : 0;
            child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
            index++;
        }
    }
}

public static class Localization
{
    static Dictionary<string, string> mTexts;

    /// <summary>The first language's text for the key; an unknown key gives the key back.</summary>
    public static string Get(string _key)
    {
        if (mTexts == null) mTexts = Parse(Resources.Load<TextAsset>("Localization"));
        return _key != null && mTexts.TryGetValue(_key, out string text) ? text : _key;
    }

    static Dictionary<string, string> Parse(TextAsset _asset)
    {
        var texts = new Dictionary<string, string>();
        if (_asset == null) return texts;
        foreach (List<string> row in ReadCsv(_asset.text).Skip(1))
            if (row.Count > 1 && row[0] != string.Empty) texts[row[0]] = row[1].Replace("\\n", "\n");
        return texts;
    }

    static IEnumerable<List<string>> ReadCsv(string _text)
    {
        var row = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < _text.Length; i++)
        {
            char c = _text[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < _text.Length && _text[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else cell.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < _text.Length && _text[i + 1] == '\n') i++;
                row.Add(cell.ToString()); cell.Clear();
                yield return row;
                row = new List<string>();
            }
            else cell.Append(c);
        }
        if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); yield return row; }
    }
}
