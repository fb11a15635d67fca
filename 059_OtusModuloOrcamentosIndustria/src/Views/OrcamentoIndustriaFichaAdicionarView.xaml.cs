/*
 * Code-behind for the add form view; it only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.OrcamentosIndustria.Views
{
    public partial class OrcamentoIndustriaFichaAdicionarView : UserControl
    {
        public OrcamentoIndustriaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
