/*
 * WPF user control code-behind that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PedidosIfood.Views
{
    public partial class PedidoIfoodView : UserControl
    {
        public PedidoIfoodView()
        {
            InitializeComponent();
        }
    }
}
