/*
 * Links a CTRC to one Movimentacao, exposed as MovimentacaoEntrada, by object reference only.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoCtrcMovimentacao
	{
		public virtual int Id { get; set; }
		public virtual Movimentacao MovimentacaoEntrada { get; set; }
	}
}
