/*
 * Query filters for ControleEntrega, written as extension methods. Each one wraps the incoming
 * specification in an AndSpecification with one new condition, so chained calls narrow the result
 * step by step. The conditions cover inclusion date through the Id range, situation code, and the
 * product referenced by any item.
 */
#region

using System;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
	public static class ControleEntregaSpecification
	{
		public static ISpecification<ControleEntrega> PorDataInclusao(this ISpecification<ControleEntrega> specification, DateTime dataInicial, DateTime dataFinal)
		{
			// A MongoDB ObjectId begins with its creation timestamp and compares by it first, so
			// ids generated for the start of dataInicial's day and for the value from ToFinalDia
			// bound the records created in that period.
			var inicial = ObjectId.GenerateNewId(dataInicial.Date);

			var final = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

			return new AndSpecification<ControleEntrega>(specification,
			 new DirectSpecification<ControleEntrega>(x => x.Id >= inicial && x.Id <= final));
		}

		public static ISpecification<ControleEntrega> PorSituacaoRelatorio(this ISpecification<ControleEntrega> specification, int codigoSituacao)
		{
			return new AndSpecification<ControleEntrega>(specification, new DirectSpecification<ControleEntrega>(ObterSituacao(codigoSituacao)));
		}

		/// <summary>
		/// Example: code 2 builds x.Situacao.Codigo == 2, while code 4 matches every record whose
		/// Situacao is not null.
		/// </summary>
		public static Expression<Func<ControleEntrega, bool>> ObterSituacao(int codigoSituacao)
		{
			switch (codigoSituacao)
			{
				// Todas
				case 4:
					return x => x.Situacao != null;
				default:
					return x => x.Situacao.Codigo == codigoSituacao;
			}
		}

		public static ISpecification<ControleEntrega> PorProdutoEmpresaReferencia(this ISpecification<ControleEntrega> specification, ObjectId produtoEmpresaReferencia)
		{
			// Matches when at least one item's ProdutoEmpresaReferencia equals the given id, so a
			// record with no items never matches.
			return new AndSpecification<ControleEntrega>(specification, new DirectSpecification<ControleEntrega>(x => x.Itens.Any(y => produtoEmpresaReferencia.Equals(y.ProdutoEmpresaReferencia))));
		}
	}
}
