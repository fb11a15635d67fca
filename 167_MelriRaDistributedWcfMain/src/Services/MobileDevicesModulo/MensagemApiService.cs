/*
 * Receives a mobile notification as a JSON string, turns it into a NotificacaoMensagemDto with
 * JavaScriptSerializer and hands it to the message application service. The date arrives as text
 * in DataHoraToText and is converted into DataHora before the send.
 */
#region using

using System.ServiceModel;
using System.Web.Script.Serialization;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                     ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp]
    public class MensagemApiService : IMensagemApiService
    {
        private readonly IMensagemAppService _mensagemAppService;

        public MensagemApiService(IMensagemAppService mensagemAppService)
        {
            _mensagemAppService = mensagemAppService;
        }

        public void EnviarMensagem(string notificacaoMensagem)
        {
            var serialize = new JavaScriptSerializer();

            // There is no try/catch here, unlike the configuration endpoint, so a malformed JSON
            // string or a failed send surfaces as an exception to the WCF pipeline.
            var notificacao = serialize.Deserialize<NotificacaoMensagemDto>(notificacaoMensagem);
            notificacao.DataHora = HelperDate.TryToDateTime(notificacao.DataHoraToText);

            _mensagemAppService.EnviarMensagem(notificacaoMensagem: notificacao);
        }
    }
}
