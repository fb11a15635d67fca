/*
 * Lets mobile clients fetch a sales order by number through a WCF service. It reuses
 * IForcaVendasAppService and scopes the lookup to the caller's company, taken from
 * IUsuarioIdentity.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class PedidoVendaMobileApiService : IPedidoVendaMobileApiService
    {
        private readonly IForcaVendasAppService _appService;
        /// <summary>
        /// Only its IdEmpresa is read, to restrict the order lookup to the caller's company.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PedidoVendaMobileApiService(IForcaVendasAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Reading an order requires the Listar right on the IntegracaoMobile module.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Infrastructure.Crosscutting.Tools.Constants.Modulos.IntegracaoMobile, Direito = Infrastructure.Crosscutting.Tools.Constants.Operacoes.Listar)]
        public ApiData<PedidoVendaMobileDto> ObterPedido(string numero)
        {
            // The TryParse result is discarded. An unparsable or out-of-range numero such as "abc"
            // becomes 0, and ObterPedido receives that 0 together with the identity's IdEmpresa.
            Int64.TryParse(numero, out var numeroInt);            
            return _appService.ObterPedido(numeroInt, _usuarioIdentity.IdEmpresa);
        }
    }
}
