/*
 * Offers stock-count operations over WCF: paged searches of active and inactive counts, add,
 * update, listing items not yet related to given counts, and unifying several counts. The four
 * Async-named methods return the app service's task directly, so an exception thrown before that
 * task exists escapes the method synchronously. The last two await the app service instead, which
 * places any such exception inside their own task. Add, update and unify receive the caller
 * identity, the items lookup receives only its company id, and the searches receive none.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ProtectedAttribute]
    [ApplicationErrorHandler]
    public class ConferenciaEstoqueModuleService : IConferenciaEstoqueModuleService
    {
        private readonly IConferenciaEstoqueAppService _conferenciaEstoqueAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConferenciaEstoqueModuleService(IConferenciaEstoqueAppService conferenciaEstoqueAppService, IUsuarioIdentity usuarioIdentity)
        {
            _conferenciaEstoqueAppService = conferenciaEstoqueAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// pagina and tamanho are short, which caps both at 32767; this call carries no identity.
        /// </summary>
        public Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return _conferenciaEstoqueAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// The dto and the injected identity go to the app service, and the returned task carries
        /// the updated dto.
        /// </summary>
        public Task<ConferenciaEstoqueDto> AtualizarAsync(ConferenciaEstoqueDto dto)
        {
            return _conferenciaEstoqueAppService.Atualizar(dto, _usuarioIdentity);
        }

        public Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return _conferenciaEstoqueAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        public Task<ConferenciaEstoqueDto> AdicionarAsync(ConferenciaEstoqueDto dto)
        {
            return _conferenciaEstoqueAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Passes only IdEmpresa from the identity instead of the whole identity.
        /// </summary>
        public async Task<IEnumerable<ItemConferenciaEstoqueDto>> ObterItensConferenciaEstoqueNaoRelacionados(
            IEnumerable<string> idsConferenciaEstoque)
        {
            return
                await
                    _conferenciaEstoqueAppService.ObterItensConferenciaEstoqueNaoRelacionados(idsConferenciaEstoque,
                        _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Receives the full identity and returns a collection of counts rather than a single one.
        /// </summary>
        public async Task<IEnumerable<ConferenciaEstoqueDto>> Unificar(IEnumerable<string> idsConferenciaEstoque)
        {
            return await _conferenciaEstoqueAppService.Unificar(idsConferenciaEstoque, _usuarioIdentity);
        }
    }
}
