/*
 * Publishes the extra-information records over WCF: paged searches of active and inactive entries,
 * add, update, lookup by ids and duplication. Each operation delegates one-to-one to
 * IInformacaoExtraAppService and adds no logic of its own. Searches, add and update carry a
 * PermissaoAttribute demand. The id lookup and duplication carry none. Only duplication uses the
 * injected user identity.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class InformacaoExtraModuleService : IInformacaoExtraModuleService
    {
        /// <summary>
        /// Every operation here ends in a single call on this app service, so any validation or
        /// paging rule lives behind it.
        /// </summary>
        private readonly IInformacaoExtraAppService _informacaoExtraAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;
         
        public InformacaoExtraModuleService(IInformacaoExtraAppService informacaoExtraAppService, IUsuarioIdentity usuarioIdentity)
        {
            _informacaoExtraAppService = informacaoExtraAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The page number and page size arrive as short and are forwarded unchanged, with no range
        /// check in this method.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 11, Direito = 1)] // Direito Pesquisar.
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _informacaoExtraAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 11, Direito = 1)] // Direito Pesquisar.
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _informacaoExtraAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 11, Direito = 3)] // Direito Atualizar.
        public async Task<InformacaoExtraDto> AtualizarAsync(InformacaoExtraDto dto)
        {
            return await _informacaoExtraAppService.Atualizar(dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 11, Direito = 2)] // Direito Adicionar.
        public async Task<InformacaoExtraDto> AdicionarAsync(InformacaoExtraDto dto)
        {
            return await _informacaoExtraAppService.Adicionar(dto);
        }

        /// <summary>
        /// This is a synchronous pass-through with no permission attribute, and it returns the
        /// enumerable the app service hands back.
        /// </summary>
        public IEnumerable<InformacaoExtraDto> ObterInformacoesExtrasPorId(IEnumerable<string> ids)
        {
            return _informacaoExtraAppService.ObterInformacoesExtrasPorId(ids);
        }


        /// <summary>
        /// This is the only operation in the class that forwards _usuarioIdentity, together with
        /// the id of the record to duplicate.
        /// </summary>
        public async Task<InformacaoExtraDto> DuplicarInformacaoExtra(string idMovimentacao)
        {
            return await _informacaoExtraAppService.DuplicarInformacaoExtra(idMovimentacao, _usuarioIdentity);
        }
    }
}
