using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// A new instance is built for every call, so the injected app service is never shared between
    /// requests and Multiple concurrency cannot race on instance state. Module 129 guards adding
    /// with right 2 and activation changes with right 3. The two searches carry no Permissao
    /// demand, so only the class-level attributes apply to them.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class DepartamentoModuleService : IDepartamentoModuleService
    {
        /// <summary>
        /// This field is the only state. It is set once in the constructor and is read-only
        /// afterwards.
        /// </summary>
        private readonly IDepartamentoAppService _departamentoAppService;

        /// <summary>
        /// The container supplies the app service for each per-call instance. The value is stored
        /// as given, without a null check.
        /// </summary>
        public DepartamentoModuleService(IDepartamentoAppService departamentoAppService)
        {
            _departamentoAppService = departamentoAppService;
        }

        /// <summary>
        /// Adiciona um departamento.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 129, Direito = 2)]
        public async Task<DepartamentoDto> AdicionarAsync(DepartamentoDto departamentoDto)
            => await _departamentoAppService.Adicionar(departamentoDto);

        /// <summary>
        /// Busca departamentos ativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
            => await _departamentoAppService.PesquisarAtivos(informacao, pagina, tamanho);

        /// <summary>
        /// Busca departamentos inativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
            => await _departamentoAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Desativa um departamento.
        /// </summary>
        /// <param name="dto">id do departameno, dataDesativacao e usuarioDesativacao.</param>
        [Permissao(SecurityAction.Demand, Modulo = 129, Direito = 3)]
        public async Task<DepartamentoDto> DesativarAsync(DepartamentoDto dto)
            => await _departamentoAppService.Desativar(dto);

        /// <summary>
        /// Ativa um departamento.
        /// </summary>
        /// <param name="dto">id do departameno, dataAtivacao e usuarioAtivacao.</param>
        [Permissao(SecurityAction.Demand, Modulo = 129, Direito = 3)]
        public async Task<DepartamentoDto> AtivarAsync(DepartamentoDto dto)
            => await _departamentoAppService.Ativar(dto);
    }
}
