/*
 * Returns the available notification options to mobile clients through a WCF service. The result
 * of IOpcaoNotificacaoAppService.Obter is wrapped in an ApiData envelope.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class OpcaoMensagemApiService : IOpcaoMensagemApiService
    {
        private readonly IOpcaoNotificacaoAppService _appService;

        public OpcaoMensagemApiService(IOpcaoNotificacaoAppService appService)
        {
            _appService = appService;
        }

        /// <summary>
        /// Failures are reported inside the envelope instead of being thrown. The await rethrows
        /// any fault from the application task into the catch, which keeps only the message in
        /// Exception and leaves Data as the new ApiData had it. As a result, these exceptions never
        /// propagate out of the method.
        /// </summary>
        public async Task<ApiData<IEnumerable<OpcaoNotificacaoDto>>> Obter()
        {
            var result = new ApiData<IEnumerable<OpcaoNotificacaoDto>>();
            try
            {
                result.Data = await _appService.Obter();
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }
            return result;
        }
    }
}
