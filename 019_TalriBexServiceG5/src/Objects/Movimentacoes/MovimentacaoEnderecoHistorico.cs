/*
 * Copies a full address into a person history snapshot: kind, street lines, postal code,
 * municipality and state both as text and as IBGE codes, and country as text and as a BACEN code.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEnderecoHistorico
	{
		public int Id { get; set; }

		public Types.Endereco Tipo { get; set; }
		public string Logradouro { get; set; }
		public string Numero { get; set; }
		public string Complemento { get; set; }
		public string Bairro { get; set; }
		public string Cep { get; set; }
		/// <summary>
		/// Text and numeric code are stored side by side, and nothing here checks that they match.
		/// </summary>
		public int CodigoIbgeMunicipio { get; set; }
		public string Municipio { get; set; }
		public string Uf { get; set; }
		public int CodigoIbgeUf { get; set; }
		public string Pais { get; set; }
		public int CodigoBacenPais { get; set; }

		public int MovimentacaoPessoaHistoricoId { get; set; }
	}
}
