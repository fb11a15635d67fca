/*
 * Turns an incoming notification DTO into a NotificacaoMensagem, wraps it in a MensagemRequest and
 * hands it to the event publisher, so delivery is left to whatever handles that event. There is no
 * try/catch, so a null DTO or a publisher failure propagates to the caller.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class MensagemAppService : IMensagemAppService
    {
        private readonly IEventPublisher _eventPublisher;

        public MensagemAppService(IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
        }

        public void EnviarMensagem(NotificacaoMensagemDto notificacaoMensagem)
        {
            // The DTO fields are passed by position, and the last three arguments are always two
            // empty strings and false, whatever the DTO holds.
            _eventPublisher.Publish(new MensagemRequest(new NotificacaoMensagem(notificacaoMensagem.Identificador,
                                                           notificacaoMensagem.Titulo,
                                                           notificacaoMensagem.MensagemNotificacaoToast,
                                                           notificacaoMensagem.Mensagem, notificacaoMensagem.DataHora,
                                                           notificacaoMensagem.IdEmpresa,
                                                           notificacaoMensagem.TipoMensagemNotificacao,
                                                           notificacaoMensagem.Detalhes, notificacaoMensagem.IdUsuario,
                                                           "", "", false)));
        }
    }
}
