/*
 * Raw supplier row; PessoaLista groups it with other rows sharing its Cnpj, and Pessoa and
 * Telefone read its fields.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Fornecedor
    {
        public int Id_Fornec { get; set; }
        /// <summary>
        /// Read the same way as client status: a value starting with A, or null, means active.
        /// </summary>
        public string Status { get; set; }
        public string Nome { get; set; }
        public string Nome_Fanta { get; set; }
        public string Cnpj { get; set; }
        public string Insc_Estad { get; set; }
        public string Insc_Munic { get; set; }
        public string End_Cep { get; set; }
        public string End_Lograd { get; set; }
        public string End_Bairro { get; set; }
        public string End_Numero { get; set; }
        public string End_Comple { get; set; }
        /// <summary>
        /// No residential fields, so a supplier never fills the main phone.
        /// </summary>
        public string Ddd_Comer { get; set; }
        public string Fone_Comer { get; set; }
        public string Ddd_Celul { get; set; }
        public string Fone_Celul { get; set; }
        public string Ddd_Fax { get; set; }
        public string Fone_Fax { get; set; }
        public string Email_Cont { get; set; }
        public string Email_Nfe { get; set; }
        /// <summary>
        /// Paired with CidadeSis, whose Ddd is the fallback area code.
        /// </summary>
        public string Id_Cidade { get; set; }
        public string Id_Pais { get; set; }
        public string Observacao { get; set; }
        public string Contato { get; set; }
        public Tb_Cidade_Sis CidadeSis { get; set; }
    }
}
