/*
 * Code-behind for the purchase order import control, built on the project's custom user control
 * base; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.SugestaoCompras.Views.SugestaoCompraFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para ImportacaoPedidoCompraView.xaml
    /// </summary>
    public partial class ImportacaoPedidoCompraView : CustomUserControl
    {
        public ImportacaoPedidoCompraView()
        {
            InitializeComponent();
        }
    }
}
