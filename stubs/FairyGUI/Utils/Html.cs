// Stand-in for FairyGUI.Utils' HTML support (FairyGUI can't be had): HtmlElement with its attribute
// getters and pool, HtmlElementType, HtmlParseOptions, the IHtmlObject/IHtmlPageContext interfaces,
// and the parser RichTextField uses. Tags read: a (a Link element, its text, then LinkEnd), br, img,
// input, select, object (entities); other tags are dropped and their text kept. Colors (GetColor)
// are written "#RRGGBB" or "#AARRGGBB". Nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using UnityEngine;

namespace FairyGUI.Utils
{
    public enum HtmlElementType
    {
        Text,
        Link,
        Image,
        Input,
        Select,
        Object,
        LinkEnd,
    }

    /// <summary>
    /// IHtmlObject declares no members in this stub, unlike FairyGUI's, which gives an embedded
    /// object's size and display object and lets it be created, positioned and released.
    /// </summary>
    public interface IHtmlObject
    {
    }

    /// <summary>
    /// IHtmlPageContext declares no members in this stub, unlike FairyGUI's, through which a rich
    /// text field gets and frees embedded objects and image textures.
    /// </summary>
    public interface IHtmlPageContext
    {
    }

    /// <summary>
    /// HtmlParseOptions holds no settings in this stub, unlike FairyGUI's, which carries options
    /// such as link color, link underline and whether whitespace is ignored; the parser here takes
    /// no options at all.
    /// </summary>
    public class HtmlParseOptions
    {
    }

    /// <summary>
    /// One piece of parsed rich text: a run of text, a link start/end, or an embedded object.
    /// Attribute names are case-insensitive. Bit 0 of status marks a hidden object.
    /// </summary>
    public class HtmlElement
    {
        static Stack<HtmlElement> s_pool = new Stack<HtmlElement>();

        public HtmlElementType type;
        public string name;
        public string text;
        public TextFormat format = new TextFormat();
        public int charIndex;
        public IHtmlObject htmlObject;
        public int status;
        public int space;
        public Vector2 position;
        Dictionary<string, object> m_attributes;

        public bool isEntity
        {
            get { return type == HtmlElementType.Image || type == HtmlElementType.Input || type == HtmlElementType.Select || type == HtmlElementType.Object; }
        }

        public object Get(string attrName)
        {
            object v;
            return m_attributes != null && m_attributes.TryGetValue(attrName, out v) ? v : null;
        }

        public void Set(string attrName, object attrValue)
        {
            if (m_attributes == null)
                m_attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            m_attributes[attrName] = attrValue;
        }

        public string GetString(string attrName) { return GetString(attrName, null); }

        public string GetString(string attrName, string defValue)
        {
            object v = Get(attrName);
            return v == null ? defValue : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public int GetInt(string attrName) { return GetInt(attrName, 0); }

        public int GetInt(string attrName, int defValue)
        {
            double d;
            return TryNumber(Get(attrName), out d) ? (int)d : defValue;
        }

        public float GetFloat(string attrName) { return GetFloat(attrName, 0); }

        public float GetFloat(string attrName, float defValue)
        {
            double d;
            return TryNumber(Get(attrName), out d) ? (float)d : defValue;
        }

        public bool GetBool(string attrName) { return GetBool(attrName, false); }

        /// <summary>
        /// true/false in any case, or a number (non-zero is true); anything else gives defValue.
        /// </summary>
        public bool GetBool(string attrName, bool defValue)
        {
            object v = Get(attrName);
            bool b;
            double d;
            if (v is bool)
                return (bool)v;
            if (v is string && bool.TryParse(((string)v).Trim(), out b))
                return b;
            return TryNumber(v, out d) ? d != 0 : defValue;
        }

        public Color GetColor(string attrName, Color defValue)
        {
            object v = Get(attrName);
            Color c;
            if (v is Color)
                return (Color)v;
            return v is string && HtmlParser.TryParseColor((string)v, out c) ? c : defValue;
        }

        /// <summary>
        /// Takes the attributes of the tag the parser read last (none before any parse).
        /// </summary>
        public void FetchAttributes()
        {
            if (m_attributes != null)
                m_attributes.Clear();
            if (HtmlParser.lastAttributes != null)
            {
                foreach (KeyValuePair<string, string> p in HtmlParser.lastAttributes)
                    Set(p.Key, p.Value);
            }
        }

        public static HtmlElement GetElement(HtmlElementType type)
        {
            HtmlElement e = s_pool.Count > 0 ? s_pool.Pop() : new HtmlElement();
            e.type = type;
            return e;
        }

        /// <summary>
        /// Clears the element and keeps it for GetElement.
        /// </summary>
        public static void ReturnElement(HtmlElement element)
        {
            element.name = null;
            element.text = null;
            element.format = new TextFormat();
            element.charIndex = 0;
            element.htmlObject = null;
            element.status = 0;
            element.space = 0;
            element.position = new Vector2(0, 0);
            if (element.m_attributes != null)
                element.m_attributes.Clear();
            s_pool.Push(element);
        }

        public static void ReturnElements(List<HtmlElement> elements)
        {
            foreach (HtmlElement e in elements)
                ReturnElement(e);
            elements.Clear();
        }

        static bool TryNumber(object v, out double d)
        {
            d = 0;
            if (v is string)
                return double.TryParse(((string)v).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            if (!(v is IConvertible) || v is bool)
                return false;
            try
            {
                d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Turns rich text into HtmlElements and returns the text that would show.
    /// </summary>
    internal static class HtmlParser
    {
        [ThreadStatic] internal static Dictionary<string, string> lastAttributes;

        internal static string Parse(string source, bool isHtml, List<HtmlElement> elements)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < source.Length)
            {
                int lt = isHtml ? source.IndexOf('<', pos) : -1;
                int gt = lt < 0 ? -1 : source.IndexOf('>', lt);
                int end = gt < 0 ? source.Length : lt;
                string run = source.Substring(pos, end - pos);
                AddRun(isHtml ? WebUtility.HtmlDecode(run) : run, elements, sb);
                if (gt < 0)
                    break;
                pos = gt + 1;
                bool closing, selfClosing;
                string tag = ReadTag(source.Substring(lt + 1, gt - lt - 1), out closing, out selfClosing);
                if (closing)
                {
                    if (tag == "a")
                        AddElement(HtmlElementType.LinkEnd, elements, sb);
                    continue;
                }
                if (tag == "br")
                    AddRun("\n", elements, sb);
                else if (tag == "a")
                    AddElement(HtmlElementType.Link, elements, sb);
                else if (tag == "img")
                    AddElement(HtmlElementType.Image, elements, sb);
                else if (tag == "input")
                    AddElement(HtmlElementType.Input, elements, sb);
                else if (tag == "select")
                    AddElement(HtmlElementType.Select, elements, sb);
                else if (tag == "object")
                    AddElement(HtmlElementType.Object, elements, sb);
            }
            return sb.ToString();
        }

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        internal static bool TryParseColor(string s, out Color color)
        {
            uint v;
            color = new Color(0, 0, 0, 1);
            s = s.Trim();
            if (!s.StartsWith("#") || s.Length != 7 && s.Length != 9
                || !uint.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
                return false;
            float a = s.Length == 9 ? (v >> 24) / 255f : 1f;
            color = new Color(((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f, a);
            return true;
        }

        /// <summary>
        /// Every element keeps the default TextFormat it gets from the pool, because nothing here
        /// fills it in; FairyGUI's parser sets an element's format from the style tags around it.
        /// </summary>
        static HtmlElement AddElement(HtmlElementType type, List<HtmlElement> elements, StringBuilder sb)
        {
            HtmlElement e = HtmlElement.GetElement(type);
            if (type != HtmlElementType.Text && type != HtmlElementType.LinkEnd)
                e.FetchAttributes();
            e.name = e.GetString("name");
            e.charIndex = sb.Length;
            elements.Add(e);
            return e;
        }

        static void AddRun(string run, List<HtmlElement> elements, StringBuilder sb)
        {
            if (run.Length == 0)
                return;
            HtmlElement t = AddElement(HtmlElementType.Text, elements, sb);
            t.text = run;
            sb.Append(run);
        }

        /// <summary>
        /// Reads "name a=\"v\" b='v' c=v d" (the text between &lt; and &gt;) into lastAttributes and
        /// returns the lower-case tag name.
        /// </summary>
        static string ReadTag(string s, out bool closing, out bool selfClosing)
        {
            s = s.Trim();
            closing = s.StartsWith("/");
            selfClosing = s.EndsWith("/");
            s = s.Substring(closing ? 1 : 0, s.Length - (closing ? 1 : 0) - (selfClosing && s.Length > 1 ? 1 : 0));
            lastAttributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int i = 0;
            string tag = Word(s, ref i).ToLowerInvariant();
            while (true)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i]))
                    i++;
                if (i >= s.Length)
                    break;
                string key = Word(s, ref i);
                if (key.Length == 0)
                {
                    i++;
                    continue;
                }
                while (i < s.Length && char.IsWhiteSpace(s[i]))
                    i++;
                string value = string.Empty;
                if (i < s.Length && s[i] == '=')
                {
                    i++;
                    while (i < s.Length && char.IsWhiteSpace(s[i]))
                        i++;
                    if (i < s.Length && (s[i] == '"' || s[i] == '\''))
                    {
                        int close = s.IndexOf(s[i], i + 1);
                        if (close < 0)
                            close = s.Length;
                        value = s.Substring(i + 1, close - i - 1);
                        i = close + 1;
                    }
                    else
                    {
                        value = Word(s, ref i);
                    }
                }
                lastAttributes[key] = WebUtility.HtmlDecode(value);
            }
            return tag;
        }

        static string Word(string s, ref int i)
        {
            int start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '=')
                i++;
            return s.Substring(start, i - start);
        }
    }
}
