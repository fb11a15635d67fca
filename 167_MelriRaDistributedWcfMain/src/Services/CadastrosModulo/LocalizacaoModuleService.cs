/*
 * Exposes location records as a WCF service, where each operation awaits the matching method of
 * the injected ILocalizacaoAppService and returns its result unchanged, adding no logic of its
 * own. Because of InstanceContextMode.PerCall, WCF builds a new instance for every request, so the
 * injected field is the only state and nothing is kept between calls. Every operation demands a
 * Permissao under Modulo 78, with Direito 1 on both searches, 2 on adding and 3 on activating and
 * deactivating.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class LocalizacaoModuleService :
        ILocalizacaoModuleService
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; under PerCall it lives for a
        /// single request.
        /// </summary>
        private readonly ILocalizacaoAppService _localizacaoAppService;

        public LocalizacaoModuleService(ILocalizacaoAppService localizacaoAppService)
        {
            _localizacaoAppService = localizacaoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 78, Direito = 2)]
        public async Task<LocalizacaoDto> AdicionarAsync(LocalizacaoDto dto)
        {
            return await _localizacaoAppService.Adicionar(dto);
        }

        /// <summary>
        /// informacao, pagina and tamanho go to the app service as received, with no checks or
        /// defaults applied here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 78, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _localizacaoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 78, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _localizacaoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 78, Direito = 3)]
        public async Task<LocalizacaoDto> DesativarAsync(LocalizacaoDto dto)
        {
            return await _localizacaoAppService.Desativar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 78, Direito = 3)]
        public async Task<LocalizacaoDto> AtivarAsync(LocalizacaoDto dto)
        {
            return await _localizacaoAppService.Ativar(dto);
        }
    }
}
