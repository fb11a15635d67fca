/*
 * Code-behind for the order list view; InitializeComponent loads its XAML content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PedidosShopee.Views
{
    public partial class PedidoShopeeListaView : UserControl
    {
        public PedidoShopeeListaView()
        {
            InitializeComponent();
        }
    }
}
