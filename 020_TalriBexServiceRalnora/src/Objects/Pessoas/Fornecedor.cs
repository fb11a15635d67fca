/*
 * Flat supplier record whose raw strings are read by Pessoa.SetarPessoaFornecedor and the
 * Documento, Email and Endereco setters; it has no billing address fields.
 */
namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Fornecedor
    {
        public string Codigo { get; set; }
        public string Situacao { get; set; }
        public string Nome { get; set; }
        public string Fantasia { get; set; }
        public string Contato { get; set; }
        public string Cnpj_Cnpf { get; set; }
        public string Ie_Rg { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string Telefone { get; set; }
        public string Celular { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// Endereco converts this to a number only when it is non-empty and all digits; otherwise
        /// it uses 1058.
        /// </summary>
        public string Pais_Bacen { get; set; }
        public string Email { get; set; }
        public string Observacoes { get; set; }
    }
}
