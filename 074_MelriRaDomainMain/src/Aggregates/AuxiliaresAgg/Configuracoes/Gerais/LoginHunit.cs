/*
 * Text setting holding a portal login, labeled by the value constructor and set to an empty string
 * by the parameterless one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class LoginHunit : Texto
    {
        public LoginHunit(string valor) : base(valor, "Login portal HUNIT") { }

        public LoginHunit() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
