/*
 * Offers search, create, update, lookup-by-id and duplicate operations on nutritional-information
 * records. Each call goes to the injected application service. The search, create and update
 * members require rights under the OrdemProdução module, checked through the Permissao attribute
 * before the body runs. The lookup and duplicate members carry only the class-level attributes.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Application.Main.Dto;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class InformacaoNutricionalModuleService : IInformacaoNutricionalModuleService
    {
        private readonly IInformacaoNutricionalAppService _informacaoNutricionalAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public InformacaoNutricionalModuleService(IInformacaoNutricionalAppService informacaoNutricionalAppService, IUsuarioIdentity usuarioIdentity)
        {
            _informacaoNutricionalAppService = informacaoNutricionalAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Searching needs the Pesquisar right. The page and size are passed as short values with
        /// no bounds check here.
        /// </summary>
        [Permissao(SecurityAction.Demand,
            Modulo    = (int) GrupoLabelModuloEnum.OrdemProdução,
            Direito   = (byte) DireitoPermissaoEnum.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) => await _informacaoNutricionalAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand,
            Modulo = (int)GrupoLabelModuloEnum.OrdemProdução,
            Direito = (byte)DireitoPermissaoEnum.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) => await _informacaoNutricionalAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Updating needs the Alterar right, and the DTO goes to the app service unchanged.
        /// </summary>
        [Permissao(SecurityAction.Demand,
            Modulo = (int)GrupoLabelModuloEnum.OrdemProdução,
            Direito = (byte)DireitoPermissaoEnum.Alterar)]
        public async Task<InformacaoNutricionalDto> AtualizarAsync(InformacaoNutricionalDto dto) => await _informacaoNutricionalAppService.Atualizar(dto);
        /// <summary>
        /// Inserting a new record needs the Inserir right, which is separate from the Alterar right
        /// used for updates.
        /// </summary>
        [Permissao(SecurityAction.Demand,
            Modulo = (int)GrupoLabelModuloEnum.OrdemProdução,
            Direito = (byte)DireitoPermissaoEnum.Inserir)]
        public async Task<InformacaoNutricionalDto> AdicionarAsync(InformacaoNutricionalDto dto) => await _informacaoNutricionalAppService.Adicionar(dto);

        /// <summary>
        /// Unlike the other members, this one runs synchronously and returns the app service's
        /// sequence directly. It has no method-level permission demand.
        /// </summary>
        public IEnumerable<InformacaoNutricionalDto> ObterInformacoesNutricionaisPorId(IEnumerable<string> ids) => _informacaoNutricionalAppService.ObterInformacoesNutricionaisPorId(ids);

        /// <summary>
        /// The whole caller identity is passed along with the id, so the app service receives the
        /// user context for the copy it creates.
        /// </summary>
        public async Task<InformacaoNutricionalDto> DuplicarInformacaoNutricional(string idMovimentacao) => await _informacaoNutricionalAppService.DuplicarInformacaoNutricional(idMovimentacao, _usuarioIdentity);
    }
}
