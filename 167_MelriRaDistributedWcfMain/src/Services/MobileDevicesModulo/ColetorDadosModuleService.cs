/*
 * Exposes the data-collector operations of the mobile module as a WCF service. Each method
 * forwards its arguments unchanged to the injected IColetorDadosAppService and returns that result
 * or task as it is. Apart from that dependency, the class keeps no state.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    /// <summary>
    /// PerCall gives each request a fresh instance, so Multiple concurrency never lets parallel
    /// calls share this class's own fields.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class ColetorDadosModuleService : IColetorDadosModuleService
    {
        private readonly IColetorDadosAppService _service;

        public ColetorDadosModuleService(IColetorDadosAppService service)
        {
            _service = service;
        }
        public int ObterCodigoRelease()
        {
            return _service.ObterCodigoRelease();
        }

        /// <summary>
        /// Paging values arrive as strings and are passed on unparsed. The task is returned without
        /// await, so any fault stays inside it for the caller to observe.
        /// </summary>
        public Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho)
        {
            return _service.ObterUsuarios(pagina, tamanho);
        }


        public Task<ResultadoDto> SalvarConferenciaEstoque(string conferenciaEstoque)
        {
            return _service.SalvarConferenciaEstoque(conferenciaEstoque);
        }

        public Task<ResultadoDto> AtualizarPrecos(string conferenciaEstoque)
        {
            return _service.AtualizarPrecos(conferenciaEstoque);
        }
    }
}
