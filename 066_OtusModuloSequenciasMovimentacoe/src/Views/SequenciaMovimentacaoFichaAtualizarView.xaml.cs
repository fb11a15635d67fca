/*
 * Code-behind for the update-form view, whose layout is declared in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SequenciasMovimentacoes.Views
{
    /// <summary>
    /// Interaction logic for SequenciaMovimentacaoFichaAtualizarView.xaml
    /// </summary>
    public partial class SequenciaMovimentacaoFichaAtualizarView : UserControl
    {
        public SequenciaMovimentacaoFichaAtualizarView()
        {
            // Loads that XAML-defined layout; this is the only setup the control does.
            InitializeComponent();
        }
    }
}
