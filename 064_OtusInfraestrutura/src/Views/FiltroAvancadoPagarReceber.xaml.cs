/*
 * Code-behind for a filter view whose only logic is loading its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for FiltroAvancadoPagarReceber.xaml
    /// </summary>
    public partial class FiltroAvancadoPagarReceber : UserControl
    {
        public FiltroAvancadoPagarReceber()
        {
            InitializeComponent();
        }
    }
}
