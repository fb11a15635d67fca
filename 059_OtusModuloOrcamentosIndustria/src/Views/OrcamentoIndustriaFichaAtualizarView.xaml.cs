/*
 * Code-behind for the update form view; it only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.OrcamentosIndustria.Views
{
    public partial class OrcamentoIndustriaFichaAtualizarView : UserControl
    {
        public OrcamentoIndustriaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
