/*
 * Exposes two seller-to-client report queries as a WCF service, passing a seller reference string
 * to an injected application service. Each operation wraps the synchronous call in
 * Task.Factory.StartNew and hands back the task without awaiting it, so the caller receives the
 * report once that task completes.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelacaoVendedorClienteRelatorioModuleService : IRelacaoVendedorClienteRelatorioModuleService
    {
        private readonly IRelacaoVendedorClienteRelatorioAppService _relacaoVendedorClienteRelatorioAppService;

        public RelacaoVendedorClienteRelatorioModuleService(IRelacaoVendedorClienteRelatorioAppService relacaoVendedorClienteRelatorioAppService)
        {
            _relacaoVendedorClienteRelatorioAppService = relacaoVendedorClienteRelatorioAppService;
        }

        /// <summary>
        /// Both operations demand the same Modulo and Direito values, so one permission covers
        /// every operation in this service.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 36)]
        public Task<IEnumerable<RelacaoVendedorClientesDto>> ObterRelacaoVendedorClientes(string vendedorReferencia)
        {
            // Because the task is returned without awaiting, any exception from the application
            // service is stored in the task and seen by whoever awaits it.
            return Task.Factory.StartNew(() => _relacaoVendedorClienteRelatorioAppService.ObterRelacaoVendedorClientes(vendedorReferencia));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 36)]
        public Task<IEnumerable<RelacaoVendedorClientesDto>> ObterClientesPorVendedor(string vendedorReferencia)
        {
            return Task.Factory.StartNew(() => _relacaoVendedorClienteRelatorioAppService.ObterClientesPorVendedor(vendedorReferencia));
        }
    }
}
