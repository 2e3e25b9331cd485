// Stand-in for NGUI's UILabel (NGUI is not served here): a widget showing text. It keeps the text, font size, font,
// colours and overflow mode; nothing is drawn. Its printed size is worked out from the characters (a wide CJK
// character is fontSize wide, others half that; a line is fontSize high; NGUI's [rrggbb]/[-]/[b]... markup takes
// no room), and labels that resize to their text (ResizeFreely, ResizeHeight) take that size.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    static readonly Regex s_Markup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

    string mText = "";
    int mFontSize = 16;
    Overflow mOverflow = Overflow.ShrinkContent;
    Color mEffectColor = Color.black;
    int mMaxLineCount = 0;
    UIFont mFont;
    // Set once the text has been given by code (see Changed()).
    bool mTextChanged;

    public string text
    {
        get { return mText; }
        set
        {
            string v = value ?? "";
            if (mText == v) return;
            mText = v;
            mTextChanged = true;
            ProcessText();
        }
    }

    // The game's own addition to NGUI: whether the text was set since the label was made, so a label whose text
    // the code already filled keeps it (LocalizationLabel).
    public bool Changed() { return mTextChanged; }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize == value) return;
            mFontSize = value;
            ProcessText();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            if (mOverflow == value) return;
            mOverflow = value;
            ProcessText();
        }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    // 0: no limit.
    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set
        {
            mMaxLineCount = Mathf.Max(value, 0);
            ProcessText();
        }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }

    // ---- Text measure ----

    internal static string StripMarkup(string text) { return s_Markup.Replace(text ?? "", ""); }

    float CharWidth(char c)
    {
        bool wide = (c >= 0x2E80 && c < 0xFF61) || c >= 0xFFE0;
        return wide ? mFontSize : mFontSize * 0.5f;
    }

    // The lines the text prints on, wrapped at 'wrapWidth' when it is above zero.
    List<float> LineWidths(float wrapWidth)
    {
        List<float> lines = new List<float>();
        foreach (string line in StripMarkup(mText).Replace("\r", "").Split('\n'))
        {
            float w = 0f;
            foreach (char c in line)
            {
                float cw = CharWidth(c);
                if (wrapWidth > 0f && w > 0f && w + cw > wrapWidth)
                {
                    lines.Add(w);
                    w = 0f;
                }
                w += cw;
            }
            lines.Add(w);
        }
        return lines;
    }

    // Labels that follow their text take the printed size.
    void ProcessText()
    {
        if (mOverflow == Overflow.ResizeFreely)
        {
            List<float> lines = LineWidths(0f);
            float w = 0f;
            foreach (float lw in lines) w = Mathf.Max(w, lw);
            SetDimensions(Mathf.CeilToInt(w), lines.Count * mFontSize);
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            List<float> lines = LineWidths(mWidth);
            int count = mMaxLineCount > 0 ? Mathf.Min(lines.Count, mMaxLineCount) : lines.Count;
            SetDimensions(mWidth, count * mFontSize);
        }
    }
}
