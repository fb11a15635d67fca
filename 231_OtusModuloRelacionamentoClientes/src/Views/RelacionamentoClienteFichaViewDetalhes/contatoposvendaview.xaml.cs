/*
 * Code-behind for a WPF user control whose layout lives in its XAML and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.RelacionamentoClientes.Views.RelacionamentoClienteFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ContatoPosVendaView.xaml
    /// </summary>
    public partial class ContatoPosVendaView : UserControl
    {
        public ContatoPosVendaView()
        {
            // Loads the compiled XAML and its named elements before anything uses them.
            InitializeComponent();
        }
    }
}
