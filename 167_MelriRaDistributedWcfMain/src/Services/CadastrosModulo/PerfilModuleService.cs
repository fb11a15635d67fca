/*
 * Exposes profile records as a WCF service: add, update, paged active and inactive searches, and
 * obtaining a DTO for a new profile. Each method awaits one application service call and hands
 * over the whole injected user identity along with its arguments. No profile operation here runs
 * without the caller's identity. In the search calls the identity comes first, ahead of the filter
 * text, page number and page size.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PerfilModuleService : IPerfilModuleService
    {
        private readonly IPerfilAppService _perfilAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// There is no parameterless constructor, so the default WCF instance creation cannot build
        /// this type. Whatever creates it per call must supply both dependencies.
        /// </summary>
        public PerfilModuleService(IPerfilAppService perfilAppService, IUsuarioIdentity usuarioIdentity)
        {
            _perfilAppService = perfilAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(Modulo = (int)Modulo.CadastroPerfil, Direito = (int)Direito.Adicionar)]
        public async Task<PerfilDto> AdicionarAsync(PerfilDto dto)
        {
            return await _perfilAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = (int)Modulo.CadastroPerfil, Direito = (int)Direito.Atualizar)]
        public async Task<PerfilDto> AtualizarAsync(PerfilDto dto)
        {
            return await _perfilAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = (int)Modulo.CadastroPerfil, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _perfilAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(Modulo = (int)Modulo.CadastroPerfil, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _perfilAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Getting a starting DTO is gated by the Adicionar right, the same as AdicionarAsync. It
        /// also receives the identity, so the DTO it returns can depend on the calling user.
        /// </summary>
        [Permissao(Modulo = (int)Modulo.CadastroPerfil, Direito = (int)Direito.Adicionar)]
        public async Task<PerfilDto> ObterDtoAsync()
        {
            return await _perfilAppService.ObterDto(_usuarioIdentity);
        }
    }
}
