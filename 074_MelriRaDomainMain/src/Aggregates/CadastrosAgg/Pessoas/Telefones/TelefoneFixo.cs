/*
 * Telefone subtype that adds Ramal and shows it between the number and the contact in ToText.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones
{
    public class TelefoneFixo : Telefone
    {
        public virtual string Ramal { get; protected set; }

        public override string ToText => string.Format("{0} {1} {2}", Numero, Ramal, Contato);

        public TelefoneFixo()
        { }
    }
}
