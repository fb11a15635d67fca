/*
 * Exposes TanqueDto operations over WCF, behind permission demands on module 68. Add, update and
 * the paged searches forward the whole injected IUsuarioIdentity to the application service. The
 * remaining operations, bomb seal lookup and the volume adjustments, pass only the identity's
 * IdEmpresa, plus NomeUsuario when saving adjustments. Both fields are set once in the
 * constructor, which runs for each request under PerCall instancing.
 */
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Wcf;
using System.Collections.Generic;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TanqueModuleService : ITanqueModuleService
    {
        private readonly ITanqueAppService _tanqueAppService;
        /// <summary>
        /// Read by every operation, either whole or through its IdEmpresa and NomeUsuario
        /// properties.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public TanqueModuleService(ITanqueAppService tanqueAppService, IUsuarioIdentity usuarioIdentity)
        {
            _tanqueAppService = tanqueAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Searches place the identity first, while writes place the DTO first; both searches share
        /// the Pesquisar right.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int) IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) =>
            await _tanqueAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int)IdsDireitos.Editar)]
        public async Task<TanqueDto> AtualizarAsync(TanqueDto dto) =>
            await _tanqueAppService.Atualizar(dto, _usuarioIdentity);

        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int) IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) =>
            await _tanqueAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int)IdsDireitos.Adicionar)]
        public async Task<TanqueDto> AdicionarAsync(TanqueDto dto) =>
            await _tanqueAppService.Adicionar(dto, _usuarioIdentity);

        /// <summary>
        /// Runs synchronously and scopes the lookup by numeroBomba and the identity's IdEmpresa,
        /// returning the application service's sequence as it is.
        /// </summary>
        public IEnumerable<LacreBombaDto> ObterLacresBomba(int numeroBomba) => _tanqueAppService.ObterLacresBomba(numeroBomba, _usuarioIdentity.IdEmpresa);

        /// <summary>
        /// StartNew queues the save and returns the task at once. IdEmpresa and NomeUsuario are
        /// read only when the lambda runs. Any exception from SalvarAjustesVolume surfaces through
        /// the returned Task rather than from this call.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int)IdsDireitos.Editar)]
        public Task SalvarAjustesVolume(IEnumerable<AjusteVolumeDto> ajustesVolumes) => 
            new TaskFactory().StartNew(() => _tanqueAppService.SalvarAjustesVolume(ajustesVolumes, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario));

        /// <summary>
        /// Needs only the Pesquisar right and synchronously returns what the application service
        /// reports as the latest adjustment for the identity's IdEmpresa.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 68, Direito = (int)IdsDireitos.Pesquisar)]
        public IEnumerable<AjusteVolumeTanqueDto> ObterUltimoAjusteVolume() => _tanqueAppService.ObterUltimoAjusteVolume(_usuarioIdentity.IdEmpresa);
    }

}
