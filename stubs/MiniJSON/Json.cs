// Replacement for Facebook.MiniJSON (Json.Deserialize): a small recursive-descent JSON parser giving Dictionary<string,object>, List<object>, string, long, double, bool and null.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        // Returns null when the text is null or not valid JSON.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            Parser parser = new Parser(json);
            object value;
            if (!parser.TryParseValue(out value))
            {
                return null;
            }
            parser.SkipWhite();
            // Any text left after the first value makes the result null here, unlike Facebook's
            // MiniJSON, which returns the first value and ignores whatever follows it.
            return parser.AtEnd ? value : null;
        }

        private class Parser
        {
            private readonly string text;
            private int pos;

            public Parser(string text)
            {
                this.text = text;
            }

            public bool AtEnd
            {
                get { return pos >= text.Length; }
            }

            public void SkipWhite()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                {
                    pos++;
                }
            }

            public bool TryParseValue(out object value)
            {
                value = null;
                SkipWhite();
                if (AtEnd)
                {
                    return false;
                }
                char c = text[pos];
                switch (c)
                {
                    case '{':
                        return TryParseObject(out value);
                    case '[':
                        return TryParseArray(out value);
                    case '"':
                        string s;
                        bool ok = TryParseString(out s);
                        value = s;
                        return ok;
                    case 't':
                        value = true;
                        return Word("true");
                    case 'f':
                        value = false;
                        return Word("false");
                    case 'n':
                        value = null;
                        return Word("null");
                    default:
                        return TryParseNumber(out value);
                }
            }

            private bool Word(string word)
            {
                if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                {
                    return false;
                }
                pos += word.Length;
                return true;
            }

            private bool TryParseObject(out object value)
            {
                Dictionary<string, object> table = new Dictionary<string, object>();
                value = table;
                pos++;
                SkipWhite();
                if (!AtEnd && text[pos] == '}')
                {
                    pos++;
                    return true;
                }
                while (true)
                {
                    SkipWhite();
                    string name;
                    if (AtEnd || text[pos] != '"' || !TryParseString(out name))
                    {
                        return false;
                    }
                    SkipWhite();
                    if (AtEnd || text[pos] != ':')
                    {
                        return false;
                    }
                    pos++;
                    object item;
                    if (!TryParseValue(out item))
                    {
                        return false;
                    }
                    table[name] = item;
                    SkipWhite();
                    if (AtEnd)
                    {
                        return false;
                    }
                    char c = text[pos++];
                    if (c == '}')
                    {
                        return true;
                    }
                    if (c != ',')
                    {
                        return false;
                    }
                }
            }

            private bool TryParseArray(out object value)
            {
                List<object> array = new List<object>();
                value = array;
                pos++;
                SkipWhite();
                if (!AtEnd && text[pos] == ']')
                {
                    pos++;
                    return true;
                }
                while (true)
                {
                    object item;
                    if (!TryParseValue(out item))
                    {
                        return false;
                    }
                    array.Add(item);
                    SkipWhite();
                    if (AtEnd)
                    {
                        return false;
                    }
                    char c = text[pos++];
                    if (c == ']')
                    {
                        return true;
                    }
                    if (c != ',')
                    {
                        return false;
                    }
                }
            }

            private bool TryParseString(out string value)
            {
                value = null;
                StringBuilder sb = new StringBuilder();
                pos++;
                while (pos < text.Length)
                {
                    char c = text[pos++];
                    if (c == '"')
                    {
                        value = sb.ToString();
                        return true;
                    }
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    if (AtEnd)
                    {
                        return false;
                    }
                    c = text[pos++];
                    switch (c)
                    {
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            int code;
                            if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            {
                                return false;
                            }
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default: sb.Append(c); break;
                    }
                }
                return false;
            }

            private bool TryParseNumber(out object value)
            {
                value = null;
                int start = pos;
                while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
                {
                    pos++;
                }
                string number = text.Substring(start, pos - start);
                if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
                {
                    long l;
                    if (long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    {
                        value = l;
                        return true;
                    }
                }
                double d;
                if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    value = d;
                    return true;
                }
                return false;
            }
        }
    }
}
