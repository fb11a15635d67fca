/*
 * Payment method that gives the first due date as a month and a day on top of the base
 * FormaPagamento data. It has no constructor taking values.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MongoDB.Bson;
	using msg = MelriRa.Domain.Main.Resources.Messages;
	public class MesReferenciaPrimeiraParcela : FormaPagamento
	{
		int mesPrimeiroVencimento;
		int diaPrimeiroVencimento;

		public virtual int MesPrimeiroVencimento
		{
			get { return this.mesPrimeiroVencimento; }
			protected set { this.mesPrimeiroVencimento = value; }
		}
		public virtual int DiaPrimeiroVencimento
		{
			get { return this.diaPrimeiroVencimento; }
			protected set { this.diaPrimeiroVencimento = value; }
		}
		/// <summary>
		/// Both values start at 0 and can be set only from this class or a subclass.
		/// </summary>
		public MesReferenciaPrimeiraParcela()
		{
		}
	}
}
