/*
 * Code-behind for a view derived from CustomUserControl; its layout and bindings live entirely in
 * the paired XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida.NotaFiscalEletronicaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for NotaFiscalEletronicaSaidaExportacaoView.xaml
    /// </summary>
    public partial class NotaFiscalEletronicaSaidaExportacaoView : CustomUserControl
    {
        public NotaFiscalEletronicaSaidaExportacaoView()
        {
            // Creates the controls declared in the markup before the view is shown.
            InitializeComponent();
        }
    }
}
