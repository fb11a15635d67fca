/*
 * Code-behind for the cost-center add form; it only loads the content defined in XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CentrosCusto.Views
{
    /// <summary>
    /// Interaction logic for CentroCustoFichaAdicionarView.xaml
    /// </summary>
    public partial class CentroCustoFichaAdicionarView : UserControl
    {
        public CentroCustoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
