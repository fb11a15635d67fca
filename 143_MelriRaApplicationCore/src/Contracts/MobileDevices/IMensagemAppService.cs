/*
 * Declares a single synchronous void member that takes a NotificacaoMensagemDto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IMensagemAppService
    {
        void EnviarMensagem(NotificacaoMensagemDto notificacaoMensagem);
    }
}
