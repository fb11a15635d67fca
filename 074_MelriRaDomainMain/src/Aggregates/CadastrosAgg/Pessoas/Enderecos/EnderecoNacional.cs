/*
 * Models a national address that adds a Cep and a Municipio to the base Endereco fields and
 * renders it as text in three forms. Its setters are protected, so outside code changes it only
 * through the two update methods.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos {
    using MelriRa.Infrastructure.Crosscutting.Containers;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class EnderecoNacional : Endereco {

		public EnderecoNacional() : base() {
        }

        public virtual string Cep { get; protected set; }

        public virtual Municipio Municipio { get; protected set; }

        public virtual string Endereco {
            // A null or empty part still leaves its separator, as in "Rua A, 10 -  Centro 00000"
            // with an empty Complemento.
            get { return string.Format("{0}, {1} - {2} {3} {4}", this.Logradouro, this.Numero, this.Complemento, this.Bairro, this.Cep); }
        }

        /// <summary>
        /// Copies only the municipality, leaving the street fields untouched.
        /// </summary>
        public virtual void Atualizar(EnderecoNacional enderecoNacional) {
            this.Municipio = enderecoNacional.Municipio;
        }

        public override string ToText {
            // Municipio, its Uf and Uf.Pais must all be non-null, or this getter throws
            // NullReferenceException.
            get { return string.Format("{0} {1}-{2} {3}", base.ToText, this.Municipio.Nome, this.Municipio.Uf.Sigla, this.Municipio.Uf.Pais.Nome); }
        }

        public virtual void AtualizarEnderecoPrincipal(EnderecoNacional enderecoPrincipalNacional) {
            // Copies the street fields, Cep and municipality, but not the description.
            this.Logradouro = enderecoPrincipalNacional.Logradouro;
            this.Numero = enderecoPrincipalNacional.Numero;
            this.Complemento = enderecoPrincipalNacional.Complemento;
            this.Bairro = enderecoPrincipalNacional.Bairro;
            this.Cep = enderecoPrincipalNacional.Cep;

            this.Municipio = enderecoPrincipalNacional.Municipio;
        }

        public override string ToString() {
            return string.Format("{0}, {1}", this.Logradouro, this.Numero);
        }

    }

}
