// Stand-in for the ArabicSupport package's ArabicFixerTool (letters are not reshaped into presentation forms): puts a
// logical-order line into the visual order that a left-to-right text renderer needs for right-to-left text.
//
// FixLine reverses the line, except that runs of left-to-right letters and of digits keep their own order (a number
// or a Latin word reads the same after the fix); paired brackets are mirrored. With showTashkeel off, Arabic
// diacritics (U+064B-U+065F, U+0670) are dropped; with useHinduNumbers on, digits 0-9 become Arabic-Indic digits
// (U+0660-U+0669). combineTashkeel is held as set (there is no reshaping for it to change).
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixerTool
    {
        public static bool showTashkeel = true;
        public static bool combineTashkeel = true;
        public static bool useHinduNumbers;

        public static string FixLine(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            List<string> tokens = new List<string>();
            StringBuilder run = new StringBuilder();
            int runKind = 0;    // 0 none, 1 left-to-right letters, 2 digits
            foreach (char c in str)
            {
                if (!showTashkeel && IsTashkeel(c)) continue;
                int kind = char.IsDigit(c) ? 2 : (char.IsLetter(c) && !IsRightToLeft(c) ? 1 : 0);
                if (kind != runKind && run.Length > 0)
                {
                    tokens.Add(run.ToString());
                    run.Length = 0;
                }
                runKind = kind;
                if (kind != 0)
                {
                    run.Append(c);
                    continue;
                }
                tokens.Add(Mirror(c).ToString());
            }
            if (run.Length > 0) tokens.Add(run.ToString());

            StringBuilder sb = new StringBuilder(str.Length);
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                foreach (char c in tokens[i])
                    sb.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c);
            }
            return sb.ToString();
        }

        static bool IsTashkeel(char c)
        {
            return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
        }

        static bool IsRightToLeft(char c)
        {
            return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        static char Mirror(char c)
        {
            switch (c)
            {
                case '(': return ')';
                case ')': return '(';
                case '[': return ']';
                case ']': return '[';
                case '{': return '}';
                case '}': return '{';
                case '<': return '>';
                case '>': return '<';
                default: return c;
            }
        }
    }
}
