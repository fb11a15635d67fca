/*
 * Code-behind for the order list view, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PedidosEcommerce.Views
{
    public partial class PedidoEcommerceListaView : UserControl
    {
        public PedidoEcommerceListaView()
        {
            InitializeComponent();
        }
    }
}
