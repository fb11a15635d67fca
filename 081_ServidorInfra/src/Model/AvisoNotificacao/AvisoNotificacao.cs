/*
 * Notification variant whose colour getter returns a named colour rather than a hex value.
 */
namespace Servidor.Infra.Model.AvisoNotificacao
{
    public class AvisoNotificacao : AvisoBase
    {
        public override string Cor => "ForestGreen";
    }
}
