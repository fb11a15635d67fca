/*
 * Wraps the yes/no choice of SSL for e-mail sending as a Boleano setting, forwarding the value and
 * its description to the base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class UsaSsl : Boleano
    {
        public UsaSsl(bool valor)
            : base(valor, "Usa SSL")
        {
        }
        public UsaSsl()
        {
        }
    }
}
