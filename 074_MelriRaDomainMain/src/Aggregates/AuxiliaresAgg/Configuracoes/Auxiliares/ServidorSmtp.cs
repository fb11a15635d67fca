/*
 * Wraps the SMTP server address as a Texto setting, passing the value and the fixed description
 * "Servidor SMTP" to the base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class ServidorSmtp : Texto
    {
        public ServidorSmtp(string valor)
            : base(valor, "Servidor SMTP")
        {
        }
        public ServidorSmtp()
        {
        }
    }
}
