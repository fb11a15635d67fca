/*
 * Serves the TipoTratamento register over WCF: create, update, paged search of active and inactive
 * records, and two helpers that build or fill a TipoTratamentoDto. Each method awaits one call on
 * the injected ITipoTratamentoAppService and returns its result unchanged, so validation and
 * persistence are left to that app service. Every operation demands Permissao on Modulo 155, with
 * a Direito value chosen per operation. PerCall instancing gives each request its own service
 * object.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TiposTratamento;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class TipoTratamentoModuleService : ITipoTratamentoModuleService
    {
        private readonly ITipoTratamentoAppService _tipoTratamentoAppService;

        public TipoTratamentoModuleService(ITipoTratamentoAppService tipoTratamentoAppService)
        {
            _tipoTratamentoAppService = tipoTratamentoAppService;
        }

        #region CRUD

        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 2)]
        public async Task<TipoTratamentoDto> AdicionarAsync(TipoTratamentoDto tipoTratamentoDto)
        {
            return await _tipoTratamentoAppService.Adicionar(tipoTratamentoDto);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tipoTratamentoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 3)]
        public async Task<TipoTratamentoDto> AtualizarAsync(TipoTratamentoDto dto)
        {
            return await _tipoTratamentoAppService.Atualizar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tipoTratamentoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        #endregion
        
        #region Auxiliares

        /// <summary>
        /// Forwards to the app service's PreencherDto rather than Atualizar. It is guarded by the
        /// same Modulo 155, Direito 3 demand as AtualizarAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 3)]
        public async Task<TipoTratamentoDto> AtualizarDtoAsync(TipoTratamentoDto dto)
        {
            return await _tipoTratamentoAppService.PreencherDto(dto);
        }
        
        /// <summary>
        /// Takes no input and returns whatever DTO the app service builds. It carries the Direito 2
        /// demand also placed on AdicionarAsync, so changing one attribute does not change the
        /// other.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 155, Direito = 2)]
        public async Task<TipoTratamentoDto> ObterDtoAsync()
        {
            return await _tipoTratamentoAppService.ObterDto();
        }

        #endregion
    }
}
