/*
 * Code-behind for a UserControl used to add a fiscal-document adjustment entry; the constructor
 * only calls InitializeComponent, so its layout and bindings are defined in XAML.
 */
#region Using

using System.Windows.Controls;

#endregion

namespace Otus.Modulo.ProdutosServicos.Views.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    /// <summary>
    /// Interaction logic for AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAdicionarView.xaml
    /// </summary>
    public partial class AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAdicionarView : UserControl
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
