/*
 * Exposes CalculoPrecoCustoDto operations over WCF: add, update, and paged searches over active
 * and inactive records. Each is guarded by a permission demand on module 27 whose right matches
 * the action. The operation then forwards its arguments untouched to the injected application
 * service and awaits the result. No logic runs in this class, and PerCall instancing gives each
 * request its own instance.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class CalculoPrecoCustoModuleService : ICalculoPrecoCustoModuleService
    {
        /// <summary>
        /// The class's only state: assigned in the constructor and read by each operation.
        /// </summary>
        private readonly ICalculoPrecoCustoAppService _calculoPrecoCustoAppService;

        public CalculoPrecoCustoModuleService(ICalculoPrecoCustoAppService calculoPrecoCustoAppService)
        {
            _calculoPrecoCustoAppService = calculoPrecoCustoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 27, Direito = (int)IdsDireitos.Editar)]
        public async Task<CalculoPrecoCustoDto> AtualizarAsync(CalculoPrecoCustoDto dto) =>
            await _calculoPrecoCustoAppService.Atualizar(dto);

        /// <summary>
        /// No null or range checks are made here, so an empty informacao or a zero or negative
        /// pagina or tamanho reaches PesquisarAtivos exactly as the client sent it.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 27, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) =>
            await _calculoPrecoCustoAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = 27, Direito = (int)IdsDireitos.Adicionar)]
        public async Task<CalculoPrecoCustoDto> AdicionarAsync(CalculoPrecoCustoDto dto) =>
            await _calculoPrecoCustoAppService.Adicionar(dto);

        /// <summary>
        /// The inactive search requires the same Pesquisar right as the active one, so any caller
        /// allowed to search can see both lists.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 27, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) =>
            await _calculoPrecoCustoAppService.PesquisarInativos(informacao, pagina, tamanho);
    }
}
