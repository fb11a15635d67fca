/*
 * Wraps the e-mail account user name as a Texto setting, forwarding the value and the fixed
 * description "Usuário" to the base constructor.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class UsuarioEmail : Texto
    {
        public UsuarioEmail(string valor)
            : base(valor, "Usuário")
        {
        }
        public UsuarioEmail()
        {
        }
    }
}
