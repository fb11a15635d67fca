/*
 * Code-behind for ProdutoEcommerceFichaView. It loads the XAML and trims the rich-text editor's
 * context menu each time the menu opens. The handler removes the create-bookmark, new-comment and
 * delete-comment commands so they never appear there.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.RichEdit.Menu;
using DevExpress.XtraRichEdit.Commands;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.SincronizacoesEcommerce.Views
{
    /// <summary>
    /// Interaction logic for ProdutoEcommerceFichaView.xaml
    /// </summary>
    public partial class ProdutoEcommerceFichaView : CustomUserControl
    {
        public ProdutoEcommerceFichaView()
        {
            InitializeComponent();
        }

        private void RichEditControl_OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The loop walks backward so that removing a link doesn't shift the indexes still to
            // be visited.
            for (var i = e.Menu.ItemLinks.Count - 1; i >= 0; i--)
            {
                var itemLink = e.Menu.ItemLinks[i] as BarItemLink;
                // Links that aren't BarItemLinks, or whose item isn't a RichEditMenuItem, are left
                // untouched.
                var menu = itemLink?.Item as RichEditMenuItem;
                if (menu != null)
                {
                    var commandId = ((RichEditUICommand)menu.Command).CommandId;
                    if (RichEditCommandId.CreateBookmark == commandId ||
                        RichEditCommandId.NewCommentContentMenu == commandId ||
                        RichEditCommandId.DeleteOneComment == commandId)
                    {
                        e.Menu.ItemLinks.Remove(itemLink);
                    }
                }
            }
        } 
    }
}
