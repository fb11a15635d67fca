/*
 * Lists notification options and relays notification messages from mobile clients under
 * "notificacoesmobile". Listing builds the ApiData envelope itself. Sending decodes a JSON string,
 * fills the date-time from its text form and hands the DTO to the message service. Unlike the
 * other controllers, it keeps no user identity.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Script.Serialization;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "notificacoesmobile")]
    public class NotificacaoController : INotificacaoController
    {
        private readonly IOpcaoNotificacaoAppService _appService;
        private readonly IMensagemAppService _mensagemAppService;

        public NotificacaoController(IOpcaoNotificacaoAppService appService, IMensagemAppService mensagemAppService)
        {
            _appService = appService;
            _mensagemAppService = mensagemAppService;
        }
        public async Task<ApiData<IEnumerable<OpcaoNotificacaoDto>>> Obter()
        {
            var result = new ApiData<IEnumerable<OpcaoNotificacaoDto>>();
            // Any exception from the service is caught and its message is stored in
            // result.Exception with Data left unset. Callers therefore get the failure inside the
            // envelope rather than as a thrown exception.
            try
            {
                result.Data = await _appService.Obter();
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        public void EnviarMensagem(string notificacaoMensagem)
        {
            // The payload arrives as a raw JSON string and is deserialized here into
            // NotificacaoMensagemDto; a null string makes JavaScriptSerializer throw
            // ArgumentNullException.
            var serializer = new JavaScriptSerializer();
            var notificacao = serializer.Deserialize<NotificacaoMensagemDto>(notificacaoMensagem);
            // DataHora is overwritten with the value parsed from DataHoraToText, so the text field
            // decides the date-time that reaches the message service.
            notificacao.DataHora = notificacao.DataHoraToText.TryToDateTime();
            _mensagemAppService.EnviarMensagem(notificacao);
        }
    }
}
