/*
 * Wraps the e-mail server port as an Inteiro setting, passing the value and the description
 * "Porta" to the base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class PortaEmail : Inteiro
    {
        public PortaEmail(int valor)
            : base(valor, "Porta")
        {
        }
        public PortaEmail()
        {
        }
    }
}
