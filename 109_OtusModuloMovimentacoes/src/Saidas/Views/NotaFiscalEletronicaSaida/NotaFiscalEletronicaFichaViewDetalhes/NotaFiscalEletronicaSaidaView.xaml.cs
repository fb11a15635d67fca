/*
 * Code-behind for a CustomUserControl view whose constructor only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida.NotaFiscalEletronicaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for NotaFiscalEletronicaSaidaView.xaml
    /// </summary>
    public partial class NotaFiscalEletronicaSaidaView : CustomUserControl
    {
        public NotaFiscalEletronicaSaidaView()
        {
            // Builds the controls and bindings declared in the matching XAML.
            InitializeComponent();
        }
    }
}
