// Stand-in for the document of the DevExpress WPF 15.2 rich-text editor (the suite reaches it only through
// RichEditControl.Document): the text, and a caret position where text is inserted.
namespace DevExpress.Xpf.RichEdit
{
    public class RichEditDocumentPosition
    {
        internal RichEditDocumentPosition(int offset)
        {
            Offset = offset;
        }

        public int Offset { get; }
    }

    public class RichEditDocument
    {
        int caret;

        public string Text { get; private set; } = string.Empty;

        public RichEditDocumentPosition CaretPosition => new RichEditDocumentPosition(caret);

        /// <summary>Inserts the text at the position; a caret at or after it moves past the inserted text.</summary>
        public void InsertText(RichEditDocumentPosition position, string text)
        {
            var offset = System.Math.Max(0, System.Math.Min(position.Offset, Text.Length));
            Text = Text.Insert(offset, text ?? string.Empty);
            if (caret >= offset)
                caret += (text ?? string.Empty).Length;
        }
    }
}
