/*
 * Code-behind for a WPF user control whose layout lives in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.RelacionamentoClientes.Views.RelacionamentoClienteFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for CreditoView.xaml
    /// </summary>
    public partial class CreditoView : UserControl
    {
        public CreditoView()
        {
            // Loads the compiled XAML and its named elements before anything uses them.
            InitializeComponent();
        }
    }
}
