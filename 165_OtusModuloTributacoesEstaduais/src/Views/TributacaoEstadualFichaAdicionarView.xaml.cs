/*
 * Code-behind for the add form view. Its constructor only runs InitializeComponent, so the layout
 * and bindings come from the XAML.
 */
using Otus.Modulo.TributacoesEstaduais.Views.TributacaoEstadualFichaViewDetalhes;

namespace Otus.Modulo.TributacoesEstaduais.Views
{
    /// <summary>
    /// Interação lógica para TributacaoEstadualFichaAdicionarView.xaml
    /// </summary>
    public partial class TributacaoEstadualFichaAdicionarView
    {
        public TributacaoEstadualFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
