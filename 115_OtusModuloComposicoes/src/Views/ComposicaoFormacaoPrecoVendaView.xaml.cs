/*
 * Code-behind for the price-formation view that keeps listaItens' selection in step with keyboard
 * focus. When a ComboBoxEdit or an Expander inside an item gains focus, that element's DataContext
 * becomes the selected item. Each handler ignores senders of any other type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Otus.Modulo.Composicoes.Views
{
    public partial class ComposicaoFormacaoPrecoVendaView : UserControl
    {
        public ComposicaoFormacaoPrecoVendaView()
        {
            InitializeComponent();
        }

        private void ComboBoxItemGotFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is DevExpress.Xpf.Editors.ComboBoxEdit))
                return;
            listaItens.SelectedItem = ((FrameworkElement)sender).DataContext;
        }

        private void SelecionarItemGotFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is Expander))
                return;
            listaItens.SelectedItem = ((FrameworkElement)sender).DataContext;
        }
    }
}
