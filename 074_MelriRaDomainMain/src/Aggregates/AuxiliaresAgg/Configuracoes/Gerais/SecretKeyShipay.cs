/*
 * Text setting for a secret key; it extends the plain text type, not the password type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SecretKeyShipay : Texto
    {
        public SecretKeyShipay(string valor)
            : base(valor, "Secret Key")
        {
        }

        public SecretKeyShipay()
        {
        }
    }
}
