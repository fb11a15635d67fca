/*
 * Exposes add, update and paged search of active or inactive records as WCF operations, and
 * forwards each call to the injected app service. Each result comes back to the client unchanged,
 * with no extra logic here. Every operation carries a Permissao attribute with
 * SecurityAction.Demand, a module value and a right. Unlike the other services in this group, it
 * never passes a user identity to the app service.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// With PerCall, WCF builds a new instance for each request, so the readonly field below is the
    /// only state and nothing carries over between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalModuleService
        : IAjusteEInformacaoValorProvenienteDocumentoFiscalModuleService
    {
        /// <summary>
        /// This is the only collaborator, and every operation here just awaits it and returns what
        /// it produced.
        /// </summary>
        private readonly IAjusteEInformacaoValorProvenienteDocumentoFiscalAppService _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService;

        public AjusteEInformacaoValorProvenienteDocumentoFiscalModuleService(IAjusteEInformacaoValorProvenienteDocumentoFiscalAppService ajusteEInformacaoValorProvenienteDocumentoFiscalAppService)
        {
            _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService = ajusteEInformacaoValorProvenienteDocumentoFiscalAppService;
        }

        /// <summary>
        /// Both searches demand the Pesquisar right. informacao, pagina and tamanho are passed
        /// through as they arrive, so paging bounds and empty or null text are left to the app
        /// service. As shorts, page number and size cannot exceed 32767.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AjusteEInformacaoValorProvenienteDocumentoFiscal, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            var retorno = await _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService.PesquisarAtivos(informacao, pagina, tamanho);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AjusteEInformacaoValorProvenienteDocumentoFiscal, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            var retorno = await _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService.PesquisarInativos(informacao, pagina, tamanho);

            return retorno;
        }

        /// <summary>
        /// Editing and adding demand separate rights, Editar and Adicionar, so a caller may hold
        /// one without the other.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AjusteEInformacaoValorProvenienteDocumentoFiscal, Direito = (int)Direitos.Editar)]
        public async Task<AjusteEInformacaoValorProvenienteDocumentoFiscalDto> AtualizarAsync(AjusteEInformacaoValorProvenienteDocumentoFiscalDto dto)
        {
            var retorno = await _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService.Atualizar(dto);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AjusteEInformacaoValorProvenienteDocumentoFiscal, Direito = (int)Direitos.Adicionar)]
        public async Task<AjusteEInformacaoValorProvenienteDocumentoFiscalDto> AdicionarAsync(AjusteEInformacaoValorProvenienteDocumentoFiscalDto dto)
        {
            var retorno = await _ajusteEInformacaoValorProvenienteDocumentoFiscalAppService.Adicionar(dto);
            
            return retorno;
        }
    }
}
