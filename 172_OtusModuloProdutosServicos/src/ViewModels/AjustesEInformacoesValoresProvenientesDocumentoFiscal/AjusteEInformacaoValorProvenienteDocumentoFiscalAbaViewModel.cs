/*
 * Tab for the adjustment form that passes a fixed title, the group label "Dados gerais" and the
 * displayed view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalAbaViewModel : AbaPrincipalViewModelBase
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalAbaViewModel(IViewModelPrincipal viewModel)
            : base("Ajustes e Informações de Valores", "Dados gerais", viewModel)
        {
        }
    }
}
