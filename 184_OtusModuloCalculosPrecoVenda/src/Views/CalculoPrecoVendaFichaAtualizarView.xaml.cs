/*
 * Code-behind for the update view. The constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CalculosPrecoVenda.Views
{
    /// <summary>
    /// Interaction logic for CalculoPrecoVendaFichaAtualizarView.xaml
    /// </summary>
    public partial class CalculoPrecoVendaFichaAtualizarView : UserControl
    {
        public CalculoPrecoVendaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
