/*
 * Information notice variant whose colour getter always returns one fixed hex colour string.
 */
namespace Servidor.Infra.Model.AvisoNotificacao
{
    public class AvisoInformacao : AvisoBase
    {
        public override string Cor => "#3B3BF9";
    }
}
