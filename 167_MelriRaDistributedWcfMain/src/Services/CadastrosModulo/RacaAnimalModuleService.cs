/*
 * Handles animal breed records: adding them, searching active or inactive entries by page, and
 * switching a record's active state. Every member demands a right under the CadastrosAnimais
 * module before it forwards its arguments to the injected application service. Each call gets a
 * fresh instance, and the only field is that service.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RacaAnimalModuleService : IRacaAnimalModuleService
    {
        private readonly IRacaAnimalAppService _racaAnimalAppService;

        public RacaAnimalModuleService(IRacaAnimalAppService racaAnimalAppService)
        {
            _racaAnimalAppService = racaAnimalAppService;
        }

        /// <summary>
        /// Creating a breed needs the Inserir right.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)GrupoLabelModuloEnum.CadastrosAnimais, Direito = (byte)DireitoPermissaoEnum.Inserir)]
        public async Task<RacaAnimalDto> AdicionarAsync(RacaAnimalDto dto) => await _racaAnimalAppService.Adicionar(dto);

        /// <summary>
        /// Both searches need only the Pesquisar right. They differ just in which app service
        /// method they call, and they pass the page and size through without changes.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)GrupoLabelModuloEnum.CadastrosAnimais, Direito = (byte)DireitoPermissaoEnum.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) => await _racaAnimalAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)GrupoLabelModuloEnum.CadastrosAnimais, Direito = (byte)DireitoPermissaoEnum.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) => await _racaAnimalAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Deactivating and activating both demand the Alterar right, the same right an update
        /// would need, so a user allowed to edit can also switch a breed on or off.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)GrupoLabelModuloEnum.CadastrosAnimais, Direito = (byte)DireitoPermissaoEnum.Alterar)]
        public async Task<RacaAnimalDto> DesativarAsync(RacaAnimalDto dto) => await _racaAnimalAppService.Desativar(dto);

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)GrupoLabelModuloEnum.CadastrosAnimais, Direito = (byte)DireitoPermissaoEnum.Alterar)]
        public async Task<RacaAnimalDto> AtivarAsync(RacaAnimalDto dto) => await _racaAnimalAppService.Ativar(dto);
    }
}
