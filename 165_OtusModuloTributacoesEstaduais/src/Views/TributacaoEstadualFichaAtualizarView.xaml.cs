/*
 * Code-behind for the update form view. Its constructor only runs InitializeComponent, so the
 * layout and bindings come from the XAML.
 */
using Otus.Modulo.TributacoesEstaduais.Views.TributacaoEstadualFichaViewDetalhes;

namespace Otus.Modulo.TributacoesEstaduais.Views
{
    /// <summary>
    /// Interação lógica para TributacaoEstadualFichaAtualizarView.xaml
    /// </summary>
    public partial class TributacaoEstadualFichaAtualizarView
    {
        public TributacaoEstadualFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
