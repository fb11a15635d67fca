/*
 * Error notice variant whose colour getter always returns one fixed hex colour string.
 */
namespace Servidor.Infra.Model.AvisoNotificacao
{
    public class AvisoErro : AvisoBase
    {
        public override string Cor => "#DA2A2A";
    }
}
