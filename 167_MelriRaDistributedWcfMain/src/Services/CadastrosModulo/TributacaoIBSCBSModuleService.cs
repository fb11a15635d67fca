/*
 * Exposes create, update, paged search and DTO helpers for TributacaoIbsCbsDto over WCF, each
 * guarded by a Permissao demand on Modulo 14. Unlike the TipoTratamento service, every call also
 * hands the injected IUsuarioIdentity to ITributacaoIbsCbsAppService alongside the request data.
 * The method bodies only await that one call and return its result. PerCall instancing means the
 * constructor runs for every request.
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
    public class TributacaoIbsCbsModuleService : ITributacaoIbsCbsModuleService
    {
        private readonly ITributacaoIbsCbsAppService _tributacaoIbsCbsAppService;
        /// <summary>
        /// Passed to every app-service call in this class, in varying positions. Adicionar and
        /// Atualizar take it after the DTO, while both searches, ObterDto and AtualizarDto take it
        /// first.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public TributacaoIbsCbsModuleService(ITributacaoIbsCbsAppService tributacaoIbsCbsAppService, IUsuarioIdentity usuarioIdentity)
        {
            _tributacaoIbsCbsAppService = tributacaoIbsCbsAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region CRUD

        /// <summary>
        /// Direito values here are 2 for Adicionar and ObterDto, 3 for Atualizar and AtualizarDto,
        /// and 1 for both searches.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 2)]
        public async Task<TributacaoIbsCbsDto> AdicionarAsync(TributacaoIbsCbsDto tributacaoEstadualDto)
        {
            return await _tributacaoIbsCbsAppService.Adicionar(tributacaoEstadualDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 3)]
        public async Task<TributacaoIbsCbsDto> AtualizarAsync(TributacaoIbsCbsDto tributacaoEstadualDto)
        {
            return await _tributacaoIbsCbsAppService.Atualizar(tributacaoEstadualDto, _usuarioIdentity);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The identity goes first, followed by the free-text filter, the page number and the
            // page size, in that order.
            return
                await _tributacaoIbsCbsAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return
                await _tributacaoIbsCbsAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        #endregion

        #region Auxiliares

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 2)]
        public async Task<TributacaoIbsCbsDto> ObterDtoAsync()
        {
            return await _tributacaoIbsCbsAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 14, Direito = 3)]
        public async Task<TributacaoIbsCbsDto> AtualizarDtoAsync(TributacaoIbsCbsDto dto)
        {
            return await _tributacaoIbsCbsAppService.AtualizarDto(_usuarioIdentity, dto);
        }
        #endregion
    }
}
