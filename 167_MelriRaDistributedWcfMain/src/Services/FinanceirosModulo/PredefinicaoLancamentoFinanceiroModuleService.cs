/*
 * Exposes PredefinicaoLancamentoFinanceiro operations over WCF by forwarding each call to the
 * injected IPredefinicaoLancamentoFinanceiroAppService and returning its result as is. Unlike the
 * contract service, this class holds no IUsuarioIdentity, so app-service calls receive only
 * request data. PermissaoAttribute demands all target module 173: Visualizar for searches, Incluir
 * for adding and the parameterless DTO, Alterar for updates and DTO refresh.
 * InstanceContextMode.PerCall gives each request its own instance, so the single field is never
 * shared across calls.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System.Threading.Tasks;
using System.Security.Permissions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.Identity;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple,
    InstanceContextMode = InstanceContextMode.PerCall)]
    [ApplicationErrorHandler]
    [Protected]
    public class PredefinicaoLancamentoFinanceiroModuleService : IPredefinicaoLancamentoFinanceiroModuleService, ICrudService<PredefinicaoLancamentoFinanceiroDto>, IHybridService<PredefinicaoLancamentoFinanceiroDto>, IPesquisarAtivos, IAtualizar<PredefinicaoLancamentoFinanceiroDto>, IPesquisarInativos, IAdicionar<PredefinicaoLancamentoFinanceiroDto>, IReferenciaAtualizarService<PredefinicaoLancamentoFinanceiroDto>, IReferenciaAdicionarService<PredefinicaoLancamentoFinanceiroDto>
    {
        /// <summary>
        /// Sole dependency; set once in the constructor and only read afterwards, with no null
        /// check.
        /// </summary>
        private readonly IPredefinicaoLancamentoFinanceiroAppService _predefinicaoLancamentoFinanceiroAppService;
        public PredefinicaoLancamentoFinanceiroModuleService(IPredefinicaoLancamentoFinanceiroAppService predefinicaoLancamentoFinanceiroAppService)
        {
            _predefinicaoLancamentoFinanceiroAppService = predefinicaoLancamentoFinanceiroAppService;
        }

        /// <summary>
        /// Insert takes only the DTO, with no caller identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Incluir)]
        public async Task<PredefinicaoLancamentoFinanceiroDto> AdicionarAsync(PredefinicaoLancamentoFinanceiroDto dto)
        {
            return await _predefinicaoLancamentoFinanceiroAppService.Adicionar(dto);
        }

        /// <summary>
        /// Paging arrives as short page and size values next to the free-text informacao; none are
        /// checked here before forwarding.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _predefinicaoLancamentoFinanceiroAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Same inputs and right as the active search; only the app-service method differs.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _predefinicaoLancamentoFinanceiroAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Alterar)]
        public async Task<PredefinicaoLancamentoFinanceiroDto> AtualizarAsync(PredefinicaoLancamentoFinanceiroDto dto)
        {
            return await _predefinicaoLancamentoFinanceiroAppService.Atualizar(dto);
        }

        /// <summary>
        /// Calls PreencherDto rather than Atualizar, yet still demands Alterar, so callers need
        /// edit rights just to have a DTO filled.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Alterar)]
        public async Task<PredefinicaoLancamentoFinanceiroDto> AtualizarDtoAsync(PredefinicaoLancamentoFinanceiroDto dto)
        {
            return await _predefinicaoLancamentoFinanceiroAppService.PreencherDto(dto);
        }


        /// <summary>
        /// Parameterless and guarded by Incluir, so only users allowed to add can fetch this DTO.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 173, Direito = (short)DireitoAcao.Incluir)]
        public async Task<PredefinicaoLancamentoFinanceiroDto> ObterDtoAsync()
        {
            return await _predefinicaoLancamentoFinanceiroAppService.ObterDto();
        }

        /// <summary>
        /// Synchronous and without a PermissaoAttribute, unlike the other operations; the lookup is
        /// keyed only by referencia.
        /// </summary>
        public PredefinicaoLancamentoFinanceiroDto ObterPredefinicaoLancamentoFinanceiro(string referencia)
        {
            return _predefinicaoLancamentoFinanceiroAppService.ObterPredefinicaoLancamentoFinanceiro(referencia);
        }
    }
}
