/*
 * Code-behind for the add view. The constructor only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CalculosPrecoVenda.Views
{
    /// <summary>
    /// Interaction logic for CalculoPrecoVendaFichaAdicionarView.xaml
    /// </summary>
    public partial class CalculoPrecoVendaFichaAdicionarView : UserControl
    {
        public CalculoPrecoVendaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
