/*
 * Code-behind whose constructor only loads the XAML markup; ContaModulo does not register it for
 * navigation.
 */
namespace Otus.Modulo.Contas.Views.ContaFichaViewDetalhes
{
    using System.Windows.Controls;

    /// <summary>
    /// Lógica interna para DadosBancoView.xaml
    /// </summary>
    public partial class DadosBancoView : UserControl
    {
        public DadosBancoView()
        {
            InitializeComponent();
        }
    }
}
