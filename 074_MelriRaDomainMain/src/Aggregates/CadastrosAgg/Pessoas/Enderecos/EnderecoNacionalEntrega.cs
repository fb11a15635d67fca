/*
 * Specializes the national address for delivery by adding the receiver values CnpjRecebedor and
 * IeRecebedor, set only within the class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos {

    public class EnderecoNacionalEntrega : EnderecoNacional {

        public EnderecoNacionalEntrega() : base() {
        }

        public virtual string CnpjRecebedor { get; protected set; }

        public virtual string IeRecebedor { get; protected set; }

    }

}
