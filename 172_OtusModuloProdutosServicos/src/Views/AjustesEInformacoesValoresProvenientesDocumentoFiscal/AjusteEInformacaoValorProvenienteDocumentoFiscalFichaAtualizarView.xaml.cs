/*
 * Code-behind for a UserControl used to update a fiscal-document adjustment entry; the constructor
 * only calls InitializeComponent, so its layout and bindings are defined in XAML.
 */
#region Using

using System.Windows.Controls;

#endregion

namespace Otus.Modulo.ProdutosServicos.Views.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    /// <summary>
    /// Interaction logic for AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarView.xaml
    /// </summary>
    public partial class AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarView : UserControl
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
