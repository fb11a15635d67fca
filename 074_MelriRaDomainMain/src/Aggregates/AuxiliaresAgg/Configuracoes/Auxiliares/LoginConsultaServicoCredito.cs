/*
 * Wraps the login for the credit-query service as a Texto setting, handing the value with the
 * fixed description "Login" to the base constructor.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class LoginConsultaServicoCredito : Texto
    {
        public LoginConsultaServicoCredito(string valor)
            : base(valor, "Login")
        {
        }
        public LoginConsultaServicoCredito()
        {
        }
    }
}
