/*
 * Telefone subtype that adds Operadora and shows it between the number and the contact in ToText.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones
{
    public class TelefoneMovel : Telefone
    {
        public virtual string Operadora { get; protected set; }

        public override string ToText => string.Format("{0} {1} {2}", Numero, Operadora, Contato);
    }
}
