/*
 * Interstate variant of the fuel monophasic percentage. Every interstate, internal and
 * poverty-fund member is a constant zero that can be changed only by overriding. The ad rem
 * calculation and item handling are inherited unchanged. As a result, the interstate interfaces
 * add no tax of their own.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadual : PercentualTributadoMonofasicaPropriaSobreCombustiveis, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
	{
		public virtual decimal BaseCalculoFundoCombatePobreza => 0;

		public virtual decimal PercentualFundoCombatePobreza => 0;

		public virtual decimal ValorBaseCalculoUFDestinatario => 0;

		public virtual decimal PercentualICMSInterestadual => 0;

		public virtual decimal PercentualPartilha => 0;

		public virtual decimal ValorICMSFundoCombatePobreza => 0;

		public virtual decimal ValorICMSUFDestinatario => 0;

		public virtual decimal ValorICMSUFRemetente => 0;

		public virtual decimal PercentualInterno => 0;

		/// <summary>
		/// Repeats the zero reset already done by the base constructor, so the rate starts at zero
		/// either way.
		/// </summary>
		public PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadual()
		{
			PercentualAdRem = 0.00m;
		}
	}
}
