/*
 * Payment method that adds a list of integer intervals and a number of days to the first
 * installment to the common FormaPagamento settings. The full constructor passes the shared values
 * to the base and keeps the two extra values. The parameterless constructor leaves the list null
 * and the days at 0.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MongoDB.Bson;
	using msg = MelriRa.Domain.Main.Resources.Messages;

	public class DiasDinamicosReferenciaPrimeiraParcela : FormaPagamento, IFormaPagamentoDiasPrimeiroVencimento
	{
		IList<int> intervalo;
		int diasPrimeiraParcela;
		public DiasDinamicosReferenciaPrimeiraParcela(string descricao, IList<int> intervalo,  int diasPrimeiraParcela = 0, int quantidadeParcela = 1, int diasIntervalo = 0, decimal taxaJuro = 0, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) 
			: base(descricao, quantidadeParcela, diasIntervalo, taxaJuro, ativo, versao, id)
		{
			// The caller's list reference is kept as passed, so later changes to that list show
			// through Intervalo, and a null list is accepted.
			Intervalo = intervalo;
			DiasPrimeiraParcela = diasPrimeiraParcela;
		}

		public virtual IList<int> Intervalo 
		{
			get { return this.intervalo; }
			protected set { this.intervalo = value; }
		}

		public virtual int DiasPrimeiraParcela 
		{
			get { return this.diasPrimeiraParcela; }
			protected set { this.diasPrimeiraParcela = value; }
		}
		public DiasDinamicosReferenciaPrimeiraParcela()
		{
		}
	}
}
