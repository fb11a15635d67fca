/*
 * Code-behind for the state percentage list. Its constructor only loads the XAML through
 * InitializeComponent.
 */
namespace Otus.Modulo.TributacoesEstaduais.Views.TributacaoEstadualFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para PercentualEstadualListaView.xaml
    /// </summary>
    public partial class PercentualEstadualListaView
    {
        public PercentualEstadualListaView()
        {
            InitializeComponent();
        }
    }
}
