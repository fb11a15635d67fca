/*
 * Code-behind for the template editor that reshapes the rich edit control's context menu each time
 * it opens. It removes the bookmark, comment and indent commands, then appends an Inserir submenu
 * whose items come from four tag enums. Clicking one of those items inserts that item's Tag text
 * at the caret of RichEditControlEmailModelo.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.RichEdit.Menu;
using DevExpress.XtraRichEdit.Commands;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.EmailsModelo.Views.EmailModeloViewDetalhes
{
    public partial class EmailModeloView : UserControl
    {
        public EmailModeloView()
        {
            InitializeComponent();
        }

        private void RichEditControl_OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Walks from the last link to the first so that removing a link does not shift the
            // indexes still to be visited; for example, with five links, removing index 3 leaves
            // indexes 0 to 2 unchanged.
            for (int index = e.Menu.ItemLinks.Count - 1; index >= 0; index--)
            {
                var itemLink = e.Menu.ItemLinks[index] as BarItemLink;
                // A link that is not a BarItemLink, or whose item is not a RichEditMenuItem,
                // yields null and is kept.
                var item = itemLink?.Item as RichEditMenuItem;

                if (item != null)
                {
                    // Requires the item's command to be a RichEditUICommand; any other command
                    // type makes this cast throw.
                    var commandId = ((RichEditUICommand)item.Command).CommandId;

                    if (commandId == RichEditCommandId.CreateBookmark ||
                        commandId == RichEditCommandId.NewCommentContentMenu ||
                        commandId == RichEditCommandId.IncreaseIndent ||
                        commandId == RichEditCommandId.DecreaseIndent ||
                        commandId == RichEditCommandId.DeleteOneComment)
                    {
                        e.Menu.ItemLinks.Remove(itemLink);
                    }
                }
            }

            // The submenu is rebuilt on every opening, so new items with new click handlers are
            // created each time.
            var main = new BarSubItem { Content = "Inserir" };

            // For each enum pair, the key becomes the Tag that is inserted on click, and
            // RetornarDescricao on the value gives the caption.
            foreach (var par in HelperEnum.ObterParDeValores<TagEmailModelo>())
            {
                var item = new BarButtonItem { Tag = par.Key, Content = par.Value.RetornarDescricao() };
                item.ItemClick += ItemClick;
                main.Items.Add(item);
            }

            // Financeiro, Movimentações and CC-e are nested inside Inserir, in that order, after
            // its top-level tags.
            var subFin = new BarSubItem { Content = "Financeiro" };
            foreach (var par in HelperEnum.ObterParDeValores<TagEmailModeloFinanceiro>())
            {
                var item = new BarButtonItem { Tag = par.Key, Content = par.Value.RetornarDescricao() };
                item.ItemClick += ItemClick;
                subFin.Items.Add(item);
            }
            main.Items.Add(subFin);

            var subNFe = new BarSubItem { Content = "Movimentações" };
            foreach (var par in HelperEnum.ObterParDeValores<TagEmailModeloDocumentoFiscalEletronico>())
            {
                var item = new BarButtonItem { Tag = par.Key, Content = par.Value.RetornarDescricao() };
                item.ItemClick += ItemClick;
                subNFe.Items.Add(item);
            }
            main.Items.Add(subNFe);

            var subCce = new BarSubItem { Content = "CC-e" };
            foreach (var par in HelperEnum.ObterParDeValores<TagEmailModeloCce>())
            {
                var item = new BarButtonItem { Tag = par.Key, Content = par.Value.RetornarDescricao() };
                item.ItemClick += ItemClick;
                subCce.Items.Add(item);
            }
            main.Items.Add(subCce);

            e.Menu.ItemLinks.Add(main);
        }

        private void ItemClick(object sender, ItemClickEventArgs e)
        {
            // Inserts at the current caret position, using ToStringOrEmpty to turn the clicked
            // item's Tag into text.
            RichEditControlEmailModelo.Document.InsertText(RichEditControlEmailModelo.Document.CaretPosition,
                e.Item.Tag.ToStringOrEmpty());
        }
    }
}
