/*
 * Holds a customer record for the mobile side, extending EntityDto with identity documents,
 * contact and address fields, credit figures and reference strings. Each string property is backed
 * by a field initialised to string.Empty, so a new instance reads empty strings rather than null.
 * The setters store whatever they are given, including null. The numeric and boolean properties
 * start at their defaults (0 and false).
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ClienteMobileDto : EntityDto
    {
    
        private string id = string.Empty;
        /// <summary>
        /// The public name is IdServidor although the backing field is named id; callers only ever
        /// see IdServidor.
        /// </summary>
        public string IdServidor { get => id; set => id = value; }
        
        private string nome = string.Empty;
        public string Nome { get => nome; set => nome = value; }

        private string nomeFantasia = string.Empty;
        public string NomeFantasia { get => nomeFantasia; set => nomeFantasia = value; }
        
        public int DiaAcerto { get; set; }
        /// <summary>
        /// A plain int that defaults to 0; nothing in this class checks it against any
        /// ClassificacaoMobileDto.Codigo.
        /// </summary>
        public int CodigoClassificacao { get; set; }

        private string cpf = string.Empty;
        public string Cpf { get => cpf; set => cpf = value; }

        private string rg = string.Empty;
        public string Rg { get => rg; set => rg = value; }

        private string cnpj = string.Empty;
        public string Cnpj { get => cnpj; set => cnpj = value; }

        private string ie = string.Empty;
        public string Ie { get => ie; set => ie = value; }

        private string email = string.Empty;
        public string Email { get => email; set => email = value; }

        private string telefone = string.Empty;
        public string Telefone { get => telefone; set => telefone = value; }

        private string celular = string.Empty;
        public string Celular { get => celular; set => celular = value; }

        private string cep = string.Empty;
        public string Cep { get => cep; set => cep = value; }

        private string logradouro = string.Empty;
        public string Logradouro { get => logradouro; set => logradouro = value; }

        private string complemento = string.Empty;
        public string Complemento { get => complemento; set => complemento = value; }

        private string numero = string.Empty;
        public string Numero { get => numero; set => numero = value; }

        private string bairro = string.Empty;
        public string Bairro { get => bairro; set => bairro = value; }

        /// <summary>
        /// Kept apart from the Municipio text; setting one does not update the other, so callers
        /// must keep them consistent.
        /// </summary>
        public int CodigoIbgeMunicipio { get; set; }
        
        private string municipio = string.Empty;
        public string Municipio { get => municipio; set => municipio = value; }

        private string uf = string.Empty;
        public string Uf { get => uf; set => uf = value; }
        
        /// <summary>
        /// Stored on its own: assigning Cpf or Cnpj does not change CpfCnpj, and the reverse is
        /// also true.
        /// </summary>
        private string cpfCnpj = string.Empty;
        public string CpfCnpj { get => cpfCnpj; set => cpfCnpj = value; }

        private string vendedorReferencia = string.Empty;
        public string VendedorReferencia { get => vendedorReferencia; set => vendedorReferencia = value; }

        private string tabelaPrecoReferencia = string.Empty;
        public string TabelaPrecoReferencia { get => tabelaPrecoReferencia; set => tabelaPrecoReferencia = value; }

        /// <summary>
        /// LimiteCredito and ValorAtraso are independent decimals starting at 0; no limit check
        /// against the overdue amount happens here.
        /// </summary>
        public decimal LimiteCredito { get; set; }

        public decimal ValorAtraso { get; set; }

        /// <summary>
        /// A bool that defaults to false until a caller sets it.
        /// </summary>
        public bool PermitirDocumentoDuplicado { get; set; }

        private string nomeUsuario = string.Empty;
        public string NomeUsuario { get => nomeUsuario; set => nomeUsuario = value; }

        public ClienteMobileDto() {}
    }

}
