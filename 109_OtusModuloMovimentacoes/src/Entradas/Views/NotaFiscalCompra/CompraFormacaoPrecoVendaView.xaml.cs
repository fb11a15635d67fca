/*
 * Code-behind that keeps the listaItens selection in step with keyboard focus. When a DevExpress
 * combo box or an Expander gets focus, its DataContext becomes the selected item, so focusing a
 * field inside a row also selects that row.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra
{
    public partial class CompraFormacaoPrecoVendaView : CustomUserControl
    {
        public CompraFormacaoPrecoVendaView()
        {
            InitializeComponent();
        }

        private void ComboBoxItemGotFocus(object sender, RoutedEventArgs e)
        {
            var combo = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            // Any other sender leaves the current selection untouched.
            if (combo == null)
                return;

            listaItens.SelectedItem = combo.DataContext;
        }

        private void SelecionarItemGotFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is Expander))
                return;

            // Expander is a FrameworkElement, so this cast cannot fail once the type check passes.
            listaItens.SelectedItem = ((FrameworkElement)sender).DataContext;
        }
    }
}
