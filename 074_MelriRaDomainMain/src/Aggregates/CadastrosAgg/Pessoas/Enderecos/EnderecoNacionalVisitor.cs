/*
 * Extends the base address visitor so that, after base.Visit runs, a national address also has its
 * Cep and Municipio captured.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos {

    public class EnderecoNacionalVisitor : EnderecoVisitor {

        public override void Visit(object objeto) {
            base.Visit(objeto);

            EnderecoNacional enderecoNacional = objeto as EnderecoNacional;
            // The delivery subtype passes this test too, and for other objects both properties
            // keep their earlier values.
            if (enderecoNacional != null) {
                this.CEP = enderecoNacional.Cep;
                this.Municipio = enderecoNacional.Municipio;
            }
        }

        public virtual string CEP { get; protected set; }

        public virtual MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios.Municipio Municipio { get; protected set; }
    }

}
