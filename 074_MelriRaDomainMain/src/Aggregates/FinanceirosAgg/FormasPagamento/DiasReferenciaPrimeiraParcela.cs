/*
 * Payment method that adds only a number of days to the first installment on top of the base
 * FormaPagamento data.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MongoDB.Bson;
	using msg = MelriRa.Domain.Main.Resources.Messages;

	public class DiasReferenciaPrimeiraParcela : FormaPagamento, IFormaPagamentoDiasPrimeiroVencimento
	{
		int diasPrimeiraParcela;

		public virtual int DiasPrimeiraParcela
		{
			get { return this.diasPrimeiraParcela; }
			protected set { this.diasPrimeiraParcela = value; }
		}
		/// <summary>
		/// Only the parameterless constructor exists, so DiasPrimeiraParcela stays 0 unless this
		/// class or a subclass sets it.
		/// </summary>
		public DiasReferenciaPrimeiraParcela() 
		{
		}
	}
}
