/*
 * Code-behind for the product list, with one context-menu handler that copies a button's text to
 * the clipboard.
 */
using DevExpress.Xpf.Grid;
using Otus.Infraestrutura;
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views
{
    public partial class ProdutoServicoListaView : UserControl
    {
        public ProdutoServicoListaView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks from the clicked item to its ContextMenu, using TemplatedParent when the item came
        /// from a template, then to the button the menu opened on.
        /// </summary>
        private void CopiarLink_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is MenuItem menuItem))
                return;

            var contextMenu = menuItem.Parent as ContextMenu ?? menuItem.TemplatedParent as ContextMenu;
            if (contextMenu == null)
                return;

            if (!(contextMenu.PlacementTarget is Button button))
                return;

            // A button with no content would give nothing to copy, so the handler ends here
            // instead of calling ToString on null.
            if (button.Content == null)
                return;

            // Non-string content is copied as its ToString text.
            Clipboard.SetText(button.Content.ToString());
        }
    }
}
