/*
 * Serves the restaurant's mobile and kitchen-panel operations as a WCF service by delegating to
 * three app services. Production environments and closing hours go to IImpressoraAppService, and
 * order listing and item status changes go to IPedidoRestauranteAppService. Table accounts,
 * couriers, credits and the ticket counter go to IRestauranteMobileAppService. The caller's
 * IUsuarioIdentity supplies the company id and user name for most calls. Only ObterPedidos
 * reshapes a result, grouping flat item rows into panel entries.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    /// <summary>
    /// A new instance per request keeps the identity and service fields from being shared across
    /// concurrent calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute(Endpoint = "restaurantemobile")]
    public class RestauranteController : IRestauranteController
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IPedidoRestauranteAppService _appService;
        private readonly IImpressoraAppService _impressoraAppService;
        private readonly IRestauranteMobileAppService _restauranteMobileAppService;

        public RestauranteController(IUsuarioIdentity usuarioIdentity,
            IPedidoRestauranteAppService appService,
            IImpressoraAppService impressoraAppService,
            IRestauranteMobileAppService restauranteMobileAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
            _impressoraAppService = impressoraAppService;
            _restauranteMobileAppService = restauranteMobileAppService;
        }

        public async Task<ApiData<IEnumerable<ImpressoraDto>>> ObterAmbientesProducao() => await _impressoraAppService.ObterAmbientesProducaoApi();

        public async Task<ApiData<bool>> EstenderHorario(string ambienteProducaoReferencia, string fechamento) => await _impressoraAppService.EstenderHorario(ambienteProducaoReferencia, fechamento);

        /// <summary>
        /// Fetches the company's item rows for one production environment, then groups them so the
        /// panel shows each order as one entry per status.
        /// </summary>
        public async Task<ApiData<IEnumerable<PedidoPainelRestauranteMobileDto>>> ObterPedidos(string ambienteProducaoReferencia)
        {
            var retorno = await _appService.ObterPedidosApi(_usuarioIdentity.IdEmpresa, ambienteProducaoReferencia);

            // Rows that agree on status, table, table account, order number, delivery flag and
            // customer name form one entry. For example, two items of order 12 at table 5, one
            // EmPreparo and one Preparado, become two entries because status is part of the key.
            var pedidos = retorno.Data.GroupBy(g => new { g.Situacao, g.NumeroMesa, g.NumeroMesaConta, g.NumeroPedido, g.Delivery, g.PessoaNome }).Select(itens =>
                new PedidoPainelRestauranteMobileDto
                {
                    Situacao = itens.Key.Situacao,
                    NumeroMesa = itens.Key.NumeroMesa,
                    NumeroMesaConta = itens.Key.NumeroMesaConta,
                    DataHora = itens.Min(i => i.DataHora.ToString("dd/MM/yyyy HH:mm")),
                    Itens = itens,
                    NumeroPedido = itens.Key.NumeroPedido,
                    Delivery = itens.Key.Delivery,
                    PessoaNome = itens.Key.PessoaNome
                }).ToList();

            // The exception from the app service result is carried over, so a reported error still
            // reaches the client alongside the grouped rows.
            return new ApiData<IEnumerable<PedidoPainelRestauranteMobileDto>>
            {
                Data = pedidos,
                Exception = retorno.Exception
            };
        }

        /// <summary>
        /// Starting, finishing and delivering differ only in the status passed (EmPreparo,
        /// Preparado and Entregue), applied to the items named in the raw itens string.
        /// </summary>
        public async Task<ApiData<bool>> IniciarPedido(string itens) => await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens, SituacaoItemPedidoRestaurante.EmPreparo);

        public async Task<ApiData<bool>> TerminarPedido(string itens) => await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens, SituacaoItemPedidoRestaurante.Preparado);

        public async Task<ApiData<bool>> EntregarPedido(string itens) => await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens, SituacaoItemPedidoRestaurante.Entregue);

        /// <summary>
        /// Reversing a delivery marks items Estornado, not Preparado.
        /// </summary>
        public async Task<ApiData<bool>> EstornarEntrega(string itens) => await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens, SituacaoItemPedidoRestaurante.Estornado);

        /// <summary>
        /// The company id handed on is the identity's IdEmpresa converted with Convert.ToString.
        /// Salvar, the conference and map queries, Transferir and ObterMesaContaCreditoNaoUtilizado
        /// build it the same way.
        /// </summary>
        public async Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento) => await _restauranteMobileAppService.ObterMesaConta(numero, Convert.ToString(_usuarioIdentity.IdEmpresa), isAutoatendimento);

        /// <summary>
        /// The user name also comes from the identity, converted to a string, as it does in
        /// Transferir.
        /// </summary>
        public async Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario) => await _restauranteMobileAppService.Salvar(itens, Convert.ToString(_usuarioIdentity.IdEmpresa), Convert.ToString(_usuarioIdentity.NomeUsuario));

        public async Task<ApiData<IEnumerable<Application.Main.Dto.Cadastros.Mobile.ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(string mesaConta, string idEmpresa) => await _restauranteMobileAppService.ObterItensConferenciaMesaConta(mesaConta, Convert.ToString(_usuarioIdentity.IdEmpresa));

        public async Task<ApiData<Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa, string larguraBobina) => await _restauranteMobileAppService.ObterDadosImpressaoConferenciaMesaConta(mesaConta, Convert.ToString(_usuarioIdentity.IdEmpresa), larguraBobina);

        public async Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa) => await _restauranteMobileAppService.ObterItensMapaMesas(Convert.ToString(_usuarioIdentity.IdEmpresa));

        /// <summary>
        /// Unlike its neighbours, this passes the whole identity and returns synchronously.
        /// </summary>
        public ApiData<int> ObterContadorSenha(string idEmpresa)
        {
            return _restauranteMobileAppService.ObterContadorSenha(_usuarioIdentity);
        }

        public async Task<ResultadoDto> Transferir(string itens, string novoNumero, string numeroMesa, string idEmpresa, string nomeUsuario) => await _restauranteMobileAppService.Transferir(itens, novoNumero, numeroMesa, Convert.ToString(_usuarioIdentity.IdEmpresa), Convert.ToString(_usuarioIdentity.NomeUsuario));

        /// <summary>
        /// Courier registration, courier removal and credit registration hand the full identity to
        /// the app service together with the posted DTO.
        /// </summary>
        public async Task<ApiData<bool>> RegistrarEntregador(Application.Main.Dto.Cadastros.Mobile.EntregadorDto entregador) => await _restauranteMobileAppService.RegistrarEntregador(entregador, _usuarioIdentity);

        public async Task<ApiData<bool>> RemoverEntregador(Application.Main.Dto.Cadastros.Mobile.EntregadorDto entregador) => await _restauranteMobileAppService.RemoverEntregador(entregador, _usuarioIdentity);

        public async Task<ApiData<bool>> RegistrarMesaContaCredito(MesaContaCreditoDto mesaContaCredito) => await _restauranteMobileAppService.RegistrarMesaContaCredito(mesaContaCredito, _usuarioIdentity);

        /// <summary>
        /// A comma-separated list such as "3,,7," becomes ["3","7"] because empty entries are
        /// dropped. Spaces are kept, so "3, 7" yields "3" and " 7", and a null list is passed on as
        /// null.
        /// </summary>
        public async Task<ResultadoDto> ObterMesaContaCreditoNaoUtilizado(string idEmpresa, string numeros)
        {
            var numerosArray = numeros?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            return await _restauranteMobileAppService.ObterMesaContaCreditoNaoUtilizado(Convert.ToString(_usuarioIdentity.IdEmpresa), numerosArray);
        }

        /// <summary>
        /// Splits ids the same way as the numbers above and, unlike the credit query, sends no
        /// company or user with the call.
        /// </summary>
        public ApiData<bool> EstornarMesaContaCredito(string ids)
        {
            var idsArray = ids?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return _restauranteMobileAppService.EstornarMesaContaCredito(idsArray);
        }
    }
}
