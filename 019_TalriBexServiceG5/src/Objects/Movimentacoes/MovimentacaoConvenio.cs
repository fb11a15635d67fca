/*
 * Links a movement to a person by PessoaId and stores a discount percentage.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoConvenio
	{
		public int Id { get; set; }
		public int PessoaId { get; set; }
		public decimal PercentualDesconto { get; set; }
	}
}
