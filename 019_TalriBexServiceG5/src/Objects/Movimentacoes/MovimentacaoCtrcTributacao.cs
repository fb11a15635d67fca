/*
 * Holds the tax figures of a CTRC: for each of three taxes a situation code, percentage, base and
 * value, then exempt, other, service, discount and item amounts, a total and a Cfop. Nothing
 * computes or checks these numbers, so ValorIcms is whatever was stored, not PercentualIcms times
 * ValorBaseCalculoIcms.
 */
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoCtrcTributacao
	{
		public virtual int Id { get; set; }
		public virtual Cst CstIcms { get; set; }
		public virtual decimal PercentualIcms { get; set; }
		public virtual decimal ValorBaseCalculoIcms { get; set; }
		public virtual decimal ValorIcms { get; set; }
		/// <summary>
		/// Pis and Cofins share the CstPisCofins type, while CstIcms uses Cst.
		/// </summary>
		public virtual CstPisCofins CstPis { get; set; }
		public virtual decimal PercentualPis { get; set; }
		public virtual decimal ValorBaseCalculoPis { get; set; }
		public virtual decimal ValorPis { get; set; }
		public virtual CstPisCofins CstCofins { get; set; }
		public virtual decimal PercentualCofins { get; set; }
		public virtual decimal ValorBaseCalculoCofins { get; set; }
		public virtual decimal ValorCofins { get; set; }
		public virtual decimal ValorIsenta { get; set; }
		public virtual decimal ValorOutras { get; set; }
		public virtual decimal ValorServico { get; set; }
		public virtual decimal ValorDesconto { get; set; }
		public virtual decimal ValorItens { get; set; }
		public virtual decimal Total { get; set; }
		public virtual Cfop Cfop { get; set; }
	}
}
