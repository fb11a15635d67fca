/*
 * Wraps the e-mail account password as a Senha setting, giving the value and its fixed description
 * to the base constructor.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class SenhaEmail : Senha
    {
        public SenhaEmail(string valor)
            : base(valor, "Senha")
        {
        }
        public SenhaEmail()
        {
        }
    }
}
