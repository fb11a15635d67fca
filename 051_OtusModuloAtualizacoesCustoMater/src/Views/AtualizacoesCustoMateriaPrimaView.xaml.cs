/*
 * Code-behind for the module's host view, registered for navigation; InitializeComponent loads its
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.Views
{
    /// <summary>
    /// Interaction logic for AtualizacoesCustoMateriaPrimaView.xaml
    /// </summary>
    public partial class AtualizacoesCustoMateriaPrimaView : UserControl
    {
        public AtualizacoesCustoMateriaPrimaView()
        {
            InitializeComponent();
        }
    }
}
