/*
 * Interstate variant of the typed previously-charged substitution percentage. Every base, value
 * and poverty-fund amount it exposes is fixed at zero. Only PercentualICMSInterestadual and
 * PercentualPartilha are computed, and each read calls PercentualInterestadualService again rather
 * than caching. Both depend on Item, so an item must be set before either is read.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualDigitado : PercentualCobradoAnteriormentePorSubstituicaoTributariaDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
	{
		public virtual decimal BaseCalculoFundoCombatePobreza => 0;

		public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

		public virtual decimal PercentualInterno { get; protected set; }

		public virtual decimal ValorBaseCalculoUFDestinatario => 0;

		/// <summary>
		/// Gets its rate from the full Item, so it is recomputed from the item's current state on
		/// every read.
		/// </summary>
		public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);

		/// <summary>
		/// Uses only Item.DataHora and dereferences Item directly, so reading this with no item set
		/// throws a NullReferenceException.
		/// </summary>
		public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

		public virtual decimal ValorICMSFundoCombatePobreza => 0;

		public virtual decimal ValorICMSUFDestinatario => 0;

		public virtual decimal ValorICMSUFRemetente => 0;

		/// <summary>
		/// Both percentages have protected setters, so only this class or a subclass can move them
		/// off these zero starting values.
		/// </summary>
		public PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualDigitado()
		{
			PercentualFundoCombatePobreza = 0;

			PercentualInterno = 0;
		}
	}
}
