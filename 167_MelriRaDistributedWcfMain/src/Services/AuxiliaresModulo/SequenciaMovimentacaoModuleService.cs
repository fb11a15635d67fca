/*
 * Exposes a WCF endpoint for movement sequences that forwards each operation to
 * ISequenciaMovimentacaoAppService and adds the caller's IUsuarioIdentity to every call. Each
 * method is gated by a Permissao attribute on module 44: the two searches use right 1, and add and
 * update use right 3. Nothing else happens here besides passing the two injected references along,
 * and results come back exactly as the application service returns them.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so the identity held in the fields belongs to
    /// that single call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class SequenciaMovimentacaoModuleService : ISequenciaMovimentacaoModuleService
    {
        private readonly ISequenciaMovimentacaoAppService _sequenciaMovimentacaoAppService;

        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The only constructor takes both dependencies, so whatever creates instances for WCF must
        /// supply them.
        /// </summary>
        public SequenciaMovimentacaoModuleService(ISequenciaMovimentacaoAppService sequenciaMovimentacaoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _sequenciaMovimentacaoAppService = sequenciaMovimentacaoAppService;

            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 44, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The identity is the first argument here, but Atualizar and Adicionar take it after
            // the dto, so keep that order when changing these calls.
            return await _sequenciaMovimentacaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 44, Direito = 3)]
        public async Task<SequenciaMovimentacaoDto> AtualizarAsync(SequenciaMovimentacaoDto dto)
        {
            return await _sequenciaMovimentacaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 44, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _sequenciaMovimentacaoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 44, Direito = 3)]
        public async Task<SequenciaMovimentacaoDto> AdicionarAsync(SequenciaMovimentacaoDto dto)
        {
            return await _sequenciaMovimentacaoAppService.Adicionar(dto, _usuarioIdentity);
        }
    }
}
