/*
 * Interstate variant of the fuel monophasic percentage with retention. Every interstate, internal
 * and poverty-fund member is a constant zero. Because they are expression-bodied, subclasses can
 * change them only by overriding, not by assignment. The constructor resets PercentualAdRem and
 * PercentualAdRemRetido to zero after the base constructor has run.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadual : PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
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

		public PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadual()
		{
			PercentualAdRem = 0.00m;
			PercentualAdRemRetido = 0.00m;
		}
	}
}
