/*
 * Code-behind for a WPF view whose layout is XAML; InitializeComponent must run first so the
 * control's named elements exist.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.TiposTratamento
{
    /// <summary>
    /// Interaction logic for TipoTratamentoFichaAtualizarView.xaml
    /// </summary>
    public partial class TipoTratamentoFichaAtualizarView : UserControl
    {
        public TipoTratamentoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
