/*
 * Holds one text setting on the Texto base, built either from a given value or without arguments.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class SecretKeyFNRH : Texto
    {
        public SecretKeyFNRH(string valor)
            : base(valor, "Chave")
        {
        }

        public SecretKeyFNRH()
            : base()
        {
        }
    }
}
