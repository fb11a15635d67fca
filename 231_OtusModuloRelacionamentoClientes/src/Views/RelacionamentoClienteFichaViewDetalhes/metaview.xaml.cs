/*
 * Code-behind for a WPF user control whose layout lives in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.RelacionamentoClientes.Views.RelacionamentoClienteFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for MetaView.xaml
    /// </summary>
    public partial class MetaView : UserControl
    {
        public MetaView()
        {
            // Loads the compiled XAML and its named elements before anything uses them.
            InitializeComponent();
        }
    }
}
