/*
 * Edit-record view model for fiscal value adjustments. FichaBaseAtualizar supplies all behaviour,
 * typed by the DTO, the item view model and the module service contract, and the constructor only
 * forwards the injected service.
 */
using System.Linq.Expressions;
using Otus.Modulo.ProdutosServicos.Services;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarViewModel : FichaBaseAtualizar<AjusteEInformacaoValorProvenienteDocumentoFiscalDto, AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IAjusteEInformacaoValorProvenienteDocumentoFiscalModuleService>
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
