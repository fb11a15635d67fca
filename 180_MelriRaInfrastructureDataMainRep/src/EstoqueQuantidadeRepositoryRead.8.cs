/*
 * Reads stock quantity history from MongoDB. Movement history takes two queries: stock entries for
 * one stock reference in a date range, then the linked Movimentacao documents, reduced to a few
 * fields and joined in memory per movement. Assembly and disassembly quantities are filtered by
 * creation time through their ObjectId.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<HistoricoEstoqueMovimentacao> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            if (string.IsNullOrWhiteSpace(estoqueReferencia))
            {
                return Enumerable.Empty<HistoricoEstoqueMovimentacao>();
            }

            // ObjectId.Parse throws when the reference is not a valid ObjectId string; only blank
            // input is screened above.
            var estoqueObjectId = ObjectId.Parse(estoqueReferencia);
            var filterEstoqueReferencia = Builders<EstoqueQuantidadeMovimentacao>.Filter.Eq(x => x.EstoqueReferencia, estoqueObjectId);
            // The range starts at midnight of the initial date and ends at ToFinalDia of the final
            // date.
            var filterTipoMovimentacao = Builders<EstoqueQuantidadeMovimentacao>.Filter.Where(x => x.DataEmissao >= dataInicial.Date && x.DataEmissao <= dataFinal.ToFinalDia());

            var estoqueMovimentacao = Collection.OfType<EstoqueQuantidadeMovimentacao>().Find(Builders<EstoqueQuantidadeMovimentacao>.Filter.And(filterEstoqueReferencia, filterTipoMovimentacao)).ToList();

            // One query fetches every referenced movement, so the grouping below needs no further
            // database calls.
            var filter = Builders<Movimentacao>.Filter.In(x => x.Id, estoqueMovimentacao.Select(x => x.MovimentacaoReferencia));
            var movimentacoes = GetCollection<Movimentacao>().Find(filter).Project(x => new { x.Id, x.Numero, x.Pessoa.Nome, x.Situacao.Descricao, x.Situacao.Codigo }).ToList();

            // Grouping runs lazily when the caller enumerates; both lists are already loaded.
            return estoqueMovimentacao.GroupBy(x => x.MovimentacaoReferencia)
                .Select(
                    x =>
                    {
                        // The entry with the latest DataInclusao in the group supplies the
                        // movement reference.
                        var estoqueMovimentacaoItem = x.OrderBy(i => i.DataInclusao).Last();
                        var movimentacao = movimentacoes.FirstOrDefault(i => i.Id.Equals(estoqueMovimentacaoItem.MovimentacaoReferencia));
                        return new HistoricoEstoqueMovimentacao(x.OrderBy(i => i.DataInclusao), movimentacao.Numero, movimentacao.Nome, movimentacao.Descricao, movimentacao.Codigo);
                    });
        }

        public IEnumerable<EstoqueQuantidadeComposicao> ObterQuantidadeMontagemDesmontagem(DateTime dataInicial, DateTime dataFinal, string estoqueReferencia)
        {
            // GenerateNewId(DateTime) embeds that time in the id, so comparing ids filters by
            // creation time at one-second precision.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            var result = Collection.OfType<EstoqueQuantidadeComposicao>().AsQueryable()
                .Where(x => x.Id >= idDataInicial && x.Id <= idDataFinal && x.EstoqueReferencia.Equals(estoqueReferencia.TryParseReferencia())).ToList();

            // Zero quantities are dropped; negative entries come before positive ones, and Union
            // removes repeated elements.
            return result
                .Where(x => x.Quantidade < 0)
                .ToListEmptyWhenNull()
                .Union(
                    result
                    .Where(x => x.Quantidade > 0)
                    .ToListEmptyWhenNull());
        }
    }
}
