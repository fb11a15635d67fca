/*
 * Password-typed setting labeled "Secret", empty by default and valid only when non-empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SecretGalsazaPro : Senha
    {
        public SecretGalsazaPro(string valor) : base(valor, "Secret") { }

        public override bool Valido { get { return !string.IsNullOrEmpty(Valor); } }

        public SecretGalsazaPro() : base()
        {
            // A new instance is therefore invalid until a secret is assigned.
            this.Valor = string.Empty;
        }
    }
}
