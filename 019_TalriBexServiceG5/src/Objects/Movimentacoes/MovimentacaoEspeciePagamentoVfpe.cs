/*
 * Maps a payment id to a fiscal response id stored as a string.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEspeciePagamentoVfpe
	{
		public virtual int Id { get; set; }
		public virtual int IdPagamento { get; set; }
		public virtual string IdRespostaFiscal { get; set; }
	}
}
