// Stand-in for FairyGUI's RichTextField and InputTextField (FairyGUI can't be had). Text set through
// htmlText is parsed into HtmlElements (see Utils/Html.cs) when first needed; text is taken as it
// is. Nothing is laid out or drawn.
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class RichTextField : Container
    {
        List<HtmlElement> m_elements = new List<HtmlElement>();
        string m_source = string.Empty;
        bool m_isHtml;
        bool m_dirty;

        public RichTextField()
        {
            textField = new TextField();
            htmlParseOptions = new HtmlParseOptions();
        }

        public TextField textField { get; private set; }
        public IHtmlPageContext htmlPageContext { get; set; }
        public HtmlParseOptions htmlParseOptions { get; private set; }

        /// <summary>
        /// Characters to show as pictures (kept only: no Emoji is ever made here).
        /// </summary>
        public Dictionary<uint, Emoji> emojies { get; set; }

        /// <summary>
        /// The text that shows (tags removed, entities decoded). Setting it takes the value as it is.
        /// </summary>
        public string text
        {
            get { EnsureSizeCorrect(); return textField.text; }
            set { SetSource(value, false); }
        }

        public string htmlText
        {
            get { return m_source; }
            set { SetSource(value, true); }
        }

        /// <summary>
        /// The format of text outside any tag.
        /// </summary>
        public TextFormat textFormat
        {
            get { return textField.textFormat; }
            set { textField.textFormat = value; m_dirty = true; }
        }

        public int htmlElementCount
        {
            get { EnsureSizeCorrect(); return m_elements.Count; }
        }

        /// <summary>
        /// The first element whose name attribute is name, or null.
        /// </summary>
        public HtmlElement GetHtmlElement(string name)
        {
            EnsureSizeCorrect();
            return m_elements.Find(e => e.name == name);
        }

        public HtmlElement GetHtmlElementAt(int index)
        {
            EnsureSizeCorrect();
            return m_elements[index];
        }

        /// <summary>
        /// Shows or hides the object of element index (bit 0 of its status is set while hidden).
        /// </summary>
        public void ShowHtmlObject(int index, bool show)
        {
            HtmlElement element = GetHtmlElementAt(index);
            element.status = show ? element.status & ~1 : element.status | 1;
        }

        /// <summary>
        /// Applies pending text changes: the elements are rebuilt (the old ones go back to the pool).
        /// </summary>
        public void EnsureSizeCorrect()
        {
            if (!m_dirty)
                return;
            m_dirty = false;
            HtmlElement.ReturnElements(m_elements);
            textField.text = HtmlParser.Parse(m_source, m_isHtml, m_elements);
        }

        public void Update(UpdateContext context)
        {
            EnsureSizeCorrect();
        }

        public override void Dispose()
        {
            HtmlElement.ReturnElements(m_elements);
            textField.Dispose();
            base.Dispose();
        }

        void SetSource(string value, bool isHtml)
        {
            m_source = value ?? string.Empty;
            m_isHtml = isHtml;
            m_dirty = true;
        }
    }

    public class InputTextField : RichTextField
    {
        public delegate void CopyHandler(InputTextField textField, string text);
        public delegate void PasteHandler(InputTextField textField);
    }
}
