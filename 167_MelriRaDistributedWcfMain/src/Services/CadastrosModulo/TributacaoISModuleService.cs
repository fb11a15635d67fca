/*
 * Mirrors the IBS/CBS service for TributacaoIsDto. Each operation demands Permissao on Modulo 14,
 * then awaits a single call on ITributacaoIsAppService, passing the injected IUsuarioIdentity with
 * the request data. Both services use the same Modulo and Direito value for each matching
 * operation, but the attributes are declared separately. A permission change made on one class
 * does not reach the other unless both are edited.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TributacaoIsModuleService : ITributacaoIsModuleService
    {
        private readonly ITributacaoIsAppService _tributacaoIsAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The argument named tributacaoIbsCbsAppService is the ITributacaoIsAppService instance,
        /// and it is stored in _tributacaoIsAppService.
        /// </summary>
        public TributacaoIsModuleService(ITributacaoIsAppService tributacaoIbsCbsAppService, IUsuarioIdentity usuarioIdentity)
        {
            _tributacaoIsAppService = tributacaoIbsCbsAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region CRUD

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 2)]
        public async Task<TributacaoIsDto> AdicionarAsync(TributacaoIsDto tributacaoEstadualDto)
        {
            return await _tributacaoIsAppService.Adicionar(tributacaoEstadualDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 3)]
        public async Task<TributacaoIsDto> AtualizarAsync(TributacaoIsDto tributacaoEstadualDto)
        {
            return await _tributacaoIsAppService.Atualizar(tributacaoEstadualDto, _usuarioIdentity);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return
                await _tributacaoIsAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return
                await _tributacaoIsAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        #endregion

        #region Auxiliares

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 2)]
        public async Task<TributacaoIsDto> ObterDtoAsync()
        {
            return await _tributacaoIsAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 3)]
        public async Task<TributacaoIsDto> AtualizarDtoAsync(TributacaoIsDto dto)
        {
            return await _tributacaoIsAppService.AtualizarDto(_usuarioIdentity, dto);
        }
        #endregion
    }
}
