// Stand-in for DevExpress.XtraRichEdit.Commands.RichEditCommandId (DevExpress.RichEdit.v15.2.Core): the
// identifiers of the rich-text editor commands that the suite's views pick out of a context menu; only
// the ones they name.
namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId
    {
        None,
        CreateBookmark,
        NewCommentContentMenu,
        DeleteOneComment,
        IncreaseIndent,
        DecreaseIndent
    }
}
