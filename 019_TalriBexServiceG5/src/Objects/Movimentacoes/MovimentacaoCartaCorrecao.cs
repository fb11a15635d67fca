/*
 * Holds one correction-letter entry for a Movimentacao, with its text, inclusion time, sequence
 * number, and situation code and description; every member is virtual, so a subclass can override
 * them.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoCartaCorrecao
	{
		public virtual int Id { get; set; }
		public virtual string Descricao { get; set; }
		public virtual DateTime DataInclusao { get; set; }
		public virtual int Sequencia { get; set; }
		public virtual string CodigoSituacao { get; set; }
		public virtual string DescricaoSituacao { get; set; }
		public virtual Movimentacao Movimentacao { get; set; }
	}
}
