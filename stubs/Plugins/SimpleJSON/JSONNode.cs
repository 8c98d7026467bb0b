// Stands in for the SimpleJSON library's nodes (JSONNode, JSONArray); src's SimpleJSON/JSON.cs
// forwards JSON.Parse here. This is the old, non-abstract JSONNode: `new JSONNode()` is an empty
// node. Reading a key or index that is not there gives such an empty node too: its Value is "",
// AsInt/AsDouble 0, Count 0, any index of it is empty again, and it compares equal to null
// (`node["x"] == null` is true when "x" is missing). A JSON null reads the same way.
// Numbers, true and false keep their text: Value of 12 is "12", of true is "true".
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[string aKey]
        {
            get { return new JSONNode(); }
            // Assignments to a key of any node but an object are dropped here, so `node["a"]["b"]
            // = x` on a missing "a" changes nothing; SimpleJSON instead hands back a lazy creator
            // that adds the missing key to its parent when assigned.
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONNode(); }
        }

        public virtual string Value
        {
            get { return ""; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public int AsInt
        {
            get
            {
                // Unlike SimpleJSON, whose AsInt only tries an integer parse and so gives 0 for
                // "12.7", this also reads a number with a fraction or exponent and truncates it:
                // "12.7" fails the int parse, parses as the double 12.7 and gives 12; "1e3" gives
                // 1000; "3e10" is beyond int.MaxValue and gives 0.
                int i;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                double d;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d >= int.MinValue && d <= int.MaxValue)
                    return (int)d;
                return 0;
            }
        }

        public double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        // The node as an array; a node that is not one reads as an empty array.
        public JSONArray AsArray
        {
            // SimpleJSON's own AsArray gives null for a node that is not an array, so a caller's
            // null check on the result never matches in this stub.
            get { return this as JSONArray ?? new JSONArray(); }
        }

        // True for the empty node (new JSONNode(), a missing key or index, a JSON null).
        internal virtual bool IsEmpty
        {
            get { return true; }
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null))
                return b is JSONNode && ((JSONNode)b).IsEmpty;
            if (ReferenceEquals(b, null))
                return a.IsEmpty;
            return false;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public static implicit operator JSONNode(string s)
        {
            return ReferenceEquals(s, null) ? new JSONNode() : new JSONValue(s, true);
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        // The node as JSON text.
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb)
        {
            sb.Append("null");
        }

        internal static void WriteNode(StringBuilder sb, JSONNode node)
        {
            if (ReferenceEquals(node, null))
                sb.Append("null");
            else
                node.Write(sb);
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // Parses JSON text. Null, empty or blank text gives null; text that is not JSON throws
        // a FormatException.
        public static JSONNode Parse(string aJSON)
        {
            if (ReferenceEquals(aJSON, null))
                return null;
            JSONParser parser = new JSONParser(aJSON);
            return parser.ParseDocument();
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= items.Count || ReferenceEquals(items[aIndex], null))
                    return new JSONNode();
                return items[aIndex];
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        internal override bool IsEmpty
        {
            get { return false; }
        }

        public void Add(JSONNode aItem)
        {
            items.Add(aItem);
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                WriteNode(sb, items[i]);
            }
            sb.Append(']');
        }
    }

    // A JSON object: keys in the order they were first set.
    internal sealed class JSONObject : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> fields = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string aKey]
        {
            get
            {
                int i = IndexOf(aKey);
                return i < 0 ? new JSONNode() : fields[i].Value;
            }
            set
            {
                JSONNode node = ReferenceEquals(value, null) ? new JSONNode() : value;
                int i = IndexOf(aKey);
                if (i < 0)
                    fields.Add(new KeyValuePair<string, JSONNode>(aKey, node));
                else
                    fields[i] = new KeyValuePair<string, JSONNode>(aKey, node);
            }
        }

        // The value at that position, in key order.
        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= fields.Count)
                    return new JSONNode();
                return fields[aIndex].Value;
            }
        }

        public override int Count
        {
            get { return fields.Count; }
        }

        internal override bool IsEmpty
        {
            get { return false; }
        }

        int IndexOf(string key)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (fields[i].Key == key)
                    return i;
            }
            return -1;
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                WriteString(sb, fields[i].Key);
                sb.Append(':');
                WriteNode(sb, fields[i].Value);
            }
            sb.Append('}');
        }
    }

    // A string, number, true or false, kept as its text.
    internal sealed class JSONValue : JSONNode
    {
        readonly string data;
        readonly bool isString;

        public JSONValue(string data, bool isString)
        {
            this.data = data;
            this.isString = isString;
        }

        public override string Value
        {
            get { return data; }
        }

        internal override bool IsEmpty
        {
            get { return false; }
        }

        internal override void Write(StringBuilder sb)
        {
            if (isString)
                WriteString(sb, data);
            else
                sb.Append(data);
        }
    }

    internal sealed class JSONParser
    {
        readonly string text;
        int pos;

        public JSONParser(string text)
        {
            this.text = text;
        }

        public JSONNode ParseDocument()
        {
            SkipSpace();
            if (pos == text.Length)
                return null;
            JSONNode node = ParseValue();
            SkipSpace();
            if (pos != text.Length)
                throw Error("unexpected text after the value");
            return node;
        }

        JSONNode ParseValue()
        {
            SkipSpace();
            if (pos == text.Length)
                throw Error("unexpected end");
            char c = text[pos];
            if (c == '{')
                return ParseObject();
            if (c == '[')
                return ParseArray();
            if (c == '"')
                return new JSONValue(ParseString(), true);
            if (Word("true"))
                return new JSONValue("true", false);
            if (Word("false"))
                return new JSONValue("false", false);
            if (Word("null"))
                return new JSONNode();
            return ParseNumber();
        }

        JSONNode ParseObject()
        {
            JSONObject obj = new JSONObject();
            pos++;
            SkipSpace();
            if (Peek() == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipSpace();
                if (Peek() != '"')
                    throw Error("expected a key");
                string key = ParseString();
                SkipSpace();
                if (Peek() != ':')
                    throw Error("expected ':'");
                pos++;
                obj[key] = ParseValue();
                SkipSpace();
                char c = Peek();
                pos++;
                if (c == '}')
                    return obj;
                if (c != ',')
                    throw Error("expected ',' or '}'");
            }
        }

        JSONNode ParseArray()
        {
            JSONArray array = new JSONArray();
            pos++;
            SkipSpace();
            if (Peek() == ']')
            {
                pos++;
                return array;
            }
            while (true)
            {
                array.Add(ParseValue());
                SkipSpace();
                char c = Peek();
                pos++;
                if (c == ']')
                    return array;
                if (c != ',')
                    throw Error("expected ',' or ']'");
            }
        }

        string ParseString()
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= text.Length)
                    throw Error("unterminated string");
                char c = text[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= text.Length)
                    throw Error("unterminated string");
                char e = text[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            throw Error("bad \\u escape");
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw Error("bad escape");
                }
            }
        }

        JSONNode ParseNumber()
        {
            int start = pos;
            while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
                pos++;
            string number = text.Substring(start, pos - start);
            double d;
            if (number.Length == 0 || !double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw Error("unexpected character");
            return new JSONValue(number, false);
        }

        bool Word(string word)
        {
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                return false;
            pos += word.Length;
            return true;
        }

        char Peek()
        {
            return pos < text.Length ? text[pos] : '\0';
        }

        void SkipSpace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        System.FormatException Error(string what)
        {
            return new System.FormatException("JSON Parse: " + what + " at " + pos);
        }
    }
}
