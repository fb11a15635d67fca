/*
 * Queries MongoDB for movements issued within a date range that contain an item referencing one
 * product or service, then turns each match into history entries.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
	using MelriRa.Infrastructure.Data.Core;
	using MongoDB.Driver;

	public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
	{
		public IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> ObterHistoricoMovimentacaoProdutoServicoEmpresaPorPeriodo(
			MongoDB.Bson.ObjectId produtoServicoEmpresaId,
			DateTime dataInicial,
			DateTime dataFinal)
		{
			// Keeps only movements with at least one item in ItensBase that references the given
			// id.
			var filtroItensMovimento = Builders<Movimentacao>.Filter.ElemMatch(x => x.ItensBase, item => item.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaId));

			var filtro = Builders<Movimentacao>.Filter.And(
				MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal).SatisfiedBy(),
				filtroItensMovimento);

			// ToList runs the query at once, but SelectMany is deferred, so Criar runs again each
			// time the result is enumerated.
			var movimentacoes = Collection.Find(filtro).ToList()
				.SelectMany(x => HistoricoMovimentacaoProdutoServicoEmpresa.Criar(x, produtoServicoEmpresaId));

			return movimentacoes;
		}
	}
}
