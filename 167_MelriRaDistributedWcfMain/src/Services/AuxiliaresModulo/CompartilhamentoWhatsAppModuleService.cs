/*
 * Exposes one WCF operation that adds a WhatsApp sharing record. It hands the incoming DTO to the
 * injected application service and returns the DTO that service yields. The class keeps no
 * per-caller state. With PerCall instancing, WCF builds a fresh instance for each request, so the
 * injected service field is never shared between calls.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Application.Main.Factory.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using System;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class CompartilhamentoWhatsAppModuleService : ICompartilhamentoWhatsAppModuleService, IAdicionar<CompartilhamentoWhatsAppDto>
    {
        private readonly ICompartilhamentoWhatsAppAppService _compartilhamentoWhatsAppAppService;
        public CompartilhamentoWhatsAppModuleService(ICompartilhamentoWhatsAppAppService compartilhamentoWhatsAppAppService)
        {
            _compartilhamentoWhatsAppAppService = compartilhamentoWhatsAppAppService;
        }

        /// <summary>
        /// Unlike the other module services here, this operation declares no Permissao attribute.
        /// The awaited result goes back to the client unchanged.
        /// </summary>
        public async Task<CompartilhamentoWhatsAppDto> AdicionarAsync(CompartilhamentoWhatsAppDto dto)
        {
            return await _compartilhamentoWhatsAppAppService.Adicionar(dto);
        }
    }
}
