/*
 * Code-behind for the add-form view, whose layout is declared in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SequenciasMovimentacoes.Views
{
    /// <summary>
    /// Interaction logic for SequenciaMovimentacaoFichaAdicionarView.xaml
    /// </summary>
    public partial class SequenciaMovimentacaoFichaAdicionarView : UserControl
    {
        public SequenciaMovimentacaoFichaAdicionarView()
        {
            // Loads that XAML-defined layout; this is the only setup the control does.
            InitializeComponent();
        }
    }
}
