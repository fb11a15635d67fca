/*
 * Code-behind for the cost-center update form; it only loads the content defined in XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CentrosCusto.Views
{
    /// <summary>
    /// Interaction logic for CentroCustoFichaAtualizarView.xaml
    /// </summary>
    public partial class CentroCustoFichaAtualizarView : UserControl
    {
        public CentroCustoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
