/*
 * Exposes the federal tax records as a WCF service, passing each call straight to an injected
 * application service and returning its result unchanged. Adding and updating pass a
 * TributacaoFederalDto through, and the two searches pass a text filter, a page number and a page
 * size and return a PaginaEntityDto. Each operation carries a Permissao attribute with
 * SecurityAction.Demand, which names a module and a right, so insert, update and view each have
 * their own right.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// With InstanceContextMode.PerCall, WCF builds a new instance for every request, so the one
    /// injected field is never shared between requests and ConcurrencyMode.Multiple leaves no
    /// shared state to guard.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TributacaoFederalModuleService : ITributacaoFederalModuleService
    {
        private readonly ITributacaoFederalAppService _tributacaoFederalAppService;

        public TributacaoFederalModuleService(ITributacaoFederalAppService tributacaoFederalAppService)
        {
            _tributacaoFederalAppService = tributacaoFederalAppService;
        }

        /// <summary>
        /// The right named here is InserirAlterar, while the update method below names Atualizar,
        /// so granting one of them does not cover the other.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuICMS, Direito = Direito.InserirAlterar)]
        public async Task<TributacaoFederalDto> AdicionarAsync(TributacaoFederalDto tributacaoFederalDto)
        {
            return await _tributacaoFederalAppService.Adicionar(tributacaoFederalDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuICMS, Direito = Direito.Atualizar)]
        public async Task<TributacaoFederalDto> AtualizarAsync(TributacaoFederalDto tributacaoFederalDto)
        {
            return await _tributacaoFederalAppService.Atualizar(tributacaoFederalDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuICMS, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The pagina and tamanho parameters are short, so a caller cannot send a page number
            // or page size above 32767; the text filter is passed on exactly as received.
            return await _tributacaoFederalAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuICMS, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tributacaoFederalAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
