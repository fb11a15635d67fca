/*
 * Code-behind for the state percentage form. Its constructor only loads the XAML through
 * InitializeComponent.
 */
namespace Otus.Modulo.TributacoesEstaduais.Views.TributacaoEstadualFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para PercentualEstadualFichaView.xaml
    /// </summary>
    public partial class PercentualEstadualFichaView
    {
        public PercentualEstadualFichaView()
        {
            InitializeComponent();
        }
    }
}
