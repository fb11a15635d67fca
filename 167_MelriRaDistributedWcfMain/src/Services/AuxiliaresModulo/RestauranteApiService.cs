/*
 * Exposes a restaurant order panel as a web HTTP API: it lists production environments, lists
 * order items grouped into panel entries, and moves a set of items to a new preparation state.
 * Results come back wrapped in ApiData, which has Data and Exception members. The class carries
 * WebHttpAttribute instead of the ProtectedAttribute used by the other module services, and each
 * operation has its own PermissaoAttribute demand. Every state change takes its company id and
 * user name from the injected identity, not from request arguments.
 */
using System.Linq;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute]
    public class RestauranteApiService : IRestauranteApiService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IPedidoRestauranteAppService _appService;
        private readonly IImpressoraAppService _impressoraAppService;

        public RestauranteApiService(IUsuarioIdentity usuarioIdentity, IPedidoRestauranteAppService appService,
            IImpressoraAppService impressoraAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
            _impressoraAppService = impressoraAppService;
        }

        /// <summary>
        /// Demands Modulo 4, while all order operations below demand Modulo 109.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 4, Direito = 1)]
        public async Task<ApiData<System.Collections.Generic.IEnumerable<Application.Main.Dto.Cadastros.Grupos.ImpressoraDto>>>
            ObterAmbientesProducao()
        {
            return await _impressoraAppService.ObterAmbientesProducaoApi();
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 109, Direito = 1)]
        public async
            Task
            <
                ApiData<System.Collections.Generic.IEnumerable<PedidoPainelRestauranteMobileDto>>>
            ObterPedidos(string ambienteProducaoReferencia)
        {
            // A null result.Data makes GroupBy throw ArgumentNullException, and result.Exception
            // is copied unchanged into the new wrapper.
            var result = await _appService.ObterPedidosApi(_usuarioIdentity.IdEmpresa, ambienteProducaoReferencia);

            // Rows that share all six key fields become one panel entry whose Itens are those rows
            // and whose DataHora is the earliest row time. For example, three rows with mesa 5,
            // pedido 12 and the same situacao at 19:02, 19:05 and 19:10 give one entry stamped
            // 19:02 with three items, while a fourth row of that pedido in another situacao
            // becomes its own entry. The '/' and ':' in the format are culture date and time
            // separators, so the text follows the current culture.
            return new ApiData<System.Collections.Generic.IEnumerable<PedidoPainelRestauranteMobileDto>>()
            {
                Data = result.Data.GroupBy(g => new
                    {
                        Situacao = g.Situacao,
                        NumeroMesa = g.NumeroMesa,
                        NumeroMesaConta = g.NumeroMesaConta,
                        NumeroPedido = g.NumeroPedido,
                        Delivery = g.Delivery,
                        PessoaNome = g.PessoaNome
                    })
                    .Select(itens => new PedidoPainelRestauranteMobileDto()
                    {
                        Situacao = itens.Key.Situacao,
                        NumeroMesa = itens.Key.NumeroMesa,
                        NumeroMesaConta = itens.Key.NumeroMesaConta,
                        DataHora = itens.Min(i => i.DataHora).ToString("dd/MM/yyyy HH:mm"),
                        Itens = itens,
                        NumeroPedido = itens.Key.NumeroPedido,
                        Delivery = itens.Key.Delivery,
                        PessoaNome = itens.Key.PessoaNome
                    })
                    .ToList(),
                Exception = result.Exception
            };
        }

        /// <summary>
        /// The itens string is passed on unparsed, and the four state operations differ only in the
        /// SituacaoItemPedidoRestaurante value they request, here EmPreparo.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 109, Direito = 3)]
        public async Task<ApiData<bool>> IniciarPedido(string itens)
        {
            return await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens,
                SituacaoItemPedidoRestaurante.EmPreparo);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 109, Direito = 3)]
        public async Task<ApiData<bool>> TerminarPedido(string itens)
        {
            return await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens,
                SituacaoItemPedidoRestaurante.Preparado);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 109, Direito = 3)]
        public async Task<ApiData<bool>> EntregarPedido(string itens)
        {
            return await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens,
                SituacaoItemPedidoRestaurante.Entregue);
        }
        /// <summary>
        /// Has the same demand as the three operations above and requests Estornado for the given
        /// items.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 109, Direito = 3)]
        public async Task<ApiData<bool>> EstornarEntrega(string itens)
        {
            return await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens,
                SituacaoItemPedidoRestaurante.Estornado);
        }
    }
}
