/*
 * Exposes FreteDto operations over WCF: add, update, and paged active or inactive searches. Each
 * is guarded by a permission demand on module 49. Unlike a plain pass-through, every call also
 * hands the injected IUsuarioIdentity to the application service together with the data. The
 * constructor runs for each request under PerCall instancing.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Wcf;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class FreteModuleService : IFreteModuleService
    {
        private readonly IFreteAppService _freteAppService;
        /// <summary>
        /// Read by every operation and never replaced after construction; each call passes it along
        /// to the application service.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public FreteModuleService(IFreteAppService freteAppService, IUsuarioIdentity usuarioIdentity)
        {
            _freteAppService = freteAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Write operations pass the DTO first and the identity second. The searches below reverse
        /// that order and put the identity ahead of the search text and paging values.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 49, Direito = (int)IdsDireitos.Adicionar)]
        public async Task<FreteDto> AdicionarAsync(FreteDto dto) =>
            await _freteAppService.Adicionar(dto, _usuarioIdentity);

        [Permissao(SecurityAction.Demand, Modulo = 49, Direito = (int)IdsDireitos.Editar)]
        public async Task<FreteDto> AtualizarAsync(FreteDto dto) =>
            await _freteAppService.Atualizar(dto, _usuarioIdentity);

        /// <summary>
        /// The active and inactive searches both demand only Pesquisar and forward informacao,
        /// pagina and tamanho without any checks.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 49, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) =>
            await _freteAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = 49, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) =>
            await _freteAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
    }

}
