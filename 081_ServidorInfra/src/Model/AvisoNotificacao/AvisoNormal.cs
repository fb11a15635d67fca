/*
 * Default notice variant whose colour getter always returns one fixed hex colour string.
 */
namespace Servidor.Infra.Model.AvisoNotificacao
{
    public class AvisoNormal : AvisoBase
    {
        public override string Cor => "#272727";
    }
}
