// Stand-in for NGUI's UILabel: keeps its text, colours and font size, and measures the text with a
// plain model, since no font is drawn: a character is half the font size wide (a wide CJK one the
// full size), a line is the font size high, and NGUI's markup ([ff0000], [-], [b],
// [url=...] ...) takes no room. Text wraps at the width (ResizeFreely never wraps); ResizeFreely
// sizes the label to its text and ResizeHeight its height.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] int mMaxLineCount;
    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (mText == value) return;
            mText = value;
            Fit();
        }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(0, value); Fit(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Fit(); } }

    // False keeps the text on one line.
    public bool multiLine { get { return mMaxLineCount != 1; } set { mMaxLineCount = value ? 0 : 1; Fit(); } }

    public Vector2 printedSize { get { return Measure(Layout()); } }

    protected override void OnResize() { if (mOverflow == Overflow.ResizeHeight) Fit(); }

    void Fit()
    {
        if (mOverflow == Overflow.ResizeFreely)
        {
            Vector2 size = printedSize;
            SetDimensions(Mathf.CeilToInt(size.x), Mathf.CeilToInt(size.y));
        }
        else if (mOverflow == Overflow.ResizeHeight) SetDimensions(mWidth, Mathf.CeilToInt(printedSize.y));
    }

    // ---- the measuring model ----
    struct Glyph { public char c; public string url; public float x, w; }

    static readonly Regex s_markup = new Regex(@"\G\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    float CharWidth(char c) { return c >= 0x2E80 ? mFontSize : mFontSize * 0.5f; }

    // The visible characters in lines, each with its x and the link it belongs to.
    List<List<Glyph>> Layout()
    {
        var lines = new List<List<Glyph>>();
        if (string.IsNullOrEmpty(mText)) return lines;
        bool wrap = mOverflow != Overflow.ResizeFreely && mMaxLineCount != 1;
        var line = new List<Glyph>();
        var urls = new Stack<string>();
        float x = 0f;
        for (int i = 0; i < mText.Length; ++i)
        {
            char c = mText[i];
            if (c == '[')
            {
                Match m = s_markup.Match(mText, i);
                if (m.Success)
                {
                    if (m.Value.StartsWith("[url=")) urls.Push(m.Value.Substring(5, m.Value.Length - 6));
                    else if (m.Value == "[/url]" && urls.Count > 0) urls.Pop();
                    i += m.Length - 1;
                    continue;
                }
            }
            if (c == '\n')
            {
                lines.Add(line);
                line = new List<Glyph>();
                x = 0f;
                continue;
            }
            float w = CharWidth(c);
            if (wrap && x > 0f && x + w > mWidth)
            {
                lines.Add(line);
                line = new List<Glyph>();
                x = 0f;
            }
            line.Add(new Glyph { c = c, url = urls.Count > 0 ? urls.Peek() : null, x = x, w = w });
            x += w;
        }
        lines.Add(line);
        if (mMaxLineCount > 0 && lines.Count > mMaxLineCount) lines.RemoveRange(mMaxLineCount, lines.Count - mMaxLineCount);
        return lines;
    }

    static float LineWidth(List<Glyph> line) { return line.Count == 0 ? 0f : line[line.Count - 1].x + line[line.Count - 1].w; }

    Vector2 Measure(List<List<Glyph>> lines)
    {
        float w = 0f;
        foreach (List<Glyph> line in lines) w = Mathf.Max(w, LineWidth(line));
        return new Vector2(w, lines.Count == 0 ? 0f : lines.Count * mFontSize);
    }

    // The link ([url=...]) of the character at a world position, or null. Lines start at the top of
    // the rectangle and are aligned left, centred or right as the pivot is.
    public string GetUrlAtWorldPosition(Vector3 worldPos)
    {
        Vector3 local = transform.InverseTransformPoint(worldPos);
        Vector4 rect = LocalRect();
        List<List<Glyph>> lines = Layout();
        int row = Mathf.FloorToInt((rect.w - local.y) / mFontSize);
        if (row < 0 || row >= lines.Count) return null;
        List<Glyph> line = lines[row];
        float start = Mathf.Lerp(rect.x, rect.z - LineWidth(line), NGUIMath.GetPivotOffset(mPivot).x);
        foreach (Glyph g in line)
            if (local.x >= start + g.x && local.x < start + g.x + g.w) return g.url;
        return null;
    }
}
