/*
 * Password setting for a portal login, labeled by the value constructor and defaulting to an empty
 * string otherwise.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SenhaHunit : Senha
    {
        public SenhaHunit(string valor) : base(valor, "Senha portal HUNIT") { }

        public SenhaHunit() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
