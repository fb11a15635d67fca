/*
 * Code-behind for a WPF user control whose layout lives in its XAML and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.RelacionamentoClientes.Views.RelacionamentoClienteFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ClientesPagaramDividaView.xaml
    /// </summary>
    public partial class ClientesPagaramDividaView : UserControl
    {
        public ClientesPagaramDividaView()
        {
            // Loads the compiled XAML and its named elements, which must happen before they are
            // used.
            InitializeComponent();
        }
    }
}
