/*
 * Code-behind for a WPF UserControl in the TiposTratamento views; all content comes from XAML,
 * loaded by InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.TiposTratamento
{
    /// <summary>
    /// Interaction logic for TipoTratamentoFichaAdicionarView.xaml
    /// </summary>
    public partial class TipoTratamentoFichaAdicionarView : UserControl
    {
        public TipoTratamentoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
