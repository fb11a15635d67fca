/*
 * Collects address parts through chainable setters and then builds one of three address kinds in
 * Criar. Each setter only stores its argument in a private field and returns the same factory, so
 * calls can be chained in any order before Criar. Fields never set keep their defaults: null, or
 * false for isEntrega. Criar tests the municipality first and the delivery flag second, so a
 * missing municipality gives a foreign address even when isEntrega is true.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos {
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class EnderecoFactory {

        private string logradouro;
        private string numero;
        private string complemento;
        private string bairro;
        private string cep;
        private Pais pais;
        private Municipio municipio;
        /// <summary>
        /// Only the foreign branch of Criar reads codigoPostal, while cep is read only by the two
        /// national branches.
        /// </summary>
        private string codigoPostal;
        /// <summary>
        /// This flag and the two receiver fields below are read only by the delivery branch of
        /// Criar.
        /// </summary>
        private bool isEntrega;
        private string cnpjRecebedor;
        private string ieRecebedor;
        private string descricao;

        public virtual EnderecoFactory SetarLogradouro(string logradouro) {
            this.logradouro = logradouro;

            return this;
        }

        public virtual EnderecoFactory SetarNumero(string numero) {
            this.numero = numero;

            return this;
        }

        public virtual EnderecoFactory SetarComplemento(string complemento) {
            this.complemento = complemento;

            return this;
        }

        public virtual EnderecoFactory SetarBairro(string bairro) {
            this.bairro = bairro;

            return this;
        }

        public virtual EnderecoFactory SetarCep(string cep) {
            this.cep = cep;

            return this;
        }

        public virtual EnderecoFactory SetarCodigoPostal(string codigoPostal) {
            this.codigoPostal = codigoPostal;

            return this;
        }

        public virtual EnderecoFactory SetarMunicipio(Municipio municipio) {
            this.municipio = municipio;

            return this;
        }

        public virtual EnderecoFactory SetarPais(Pais pais) {
            this.pais = pais;

            return this;
        }

        // Endereco Entrega
        public virtual EnderecoFactory SetarIsEntrega(bool isEntrega) {
            // The flag has an effect only when a municipality is also set.
            this.isEntrega = isEntrega;

            return this;
        }

        public virtual EnderecoFactory SetarCnpjRecebedor(string cnpjRecebedor) {
            this.cnpjRecebedor = cnpjRecebedor;

            return this;
        }

        public virtual EnderecoFactory SetarIeRecebedor(string ieRecebedor) {
            this.ieRecebedor = ieRecebedor;

            return this;
        }
        public virtual EnderecoFactory SetarDescricao(string descricao) {
            this.descricao = descricao;

            return this;
        }

        /// <summary>
        /// Fields are not cleared after building, so a second call builds another address from the
        /// same values unless setters change them first.
        /// </summary>
        public virtual Endereco Criar() {           
            // For example, with municipio never set and isEntrega true, the result is still
            // EnderecoExterior built from codigoPostal and pais, and cep, cnpjRecebedor and
            // ieRecebedor are dropped.
            if(HelperObject.IsNull(this.municipio)) {
                return new EnderecoExterior(this.logradouro, this.numero, this.complemento, this.bairro, this.codigoPostal, this.pais).ComDescricao(this.descricao);
            }
            // With a municipality present, pais and codigoPostal are dropped, and the delivery
            // kind also receives the receiver values.
            if (this.isEntrega) {
                return new EnderecoNacionalEntrega(this.logradouro, this.numero, this.complemento, this.bairro, this.cep, this.municipio, this.cnpjRecebedor, this.ieRecebedor).ComDescricao(this.descricao);
            }

            // Every branch passes the stored descricao through ComDescricao, so a never-set
            // description reaches it as null.
            return new EnderecoNacional(this.logradouro, this.numero, this.complemento, this.bairro, this.cep, this.municipio).ComDescricao(this.descricao);
        }
    }
}
