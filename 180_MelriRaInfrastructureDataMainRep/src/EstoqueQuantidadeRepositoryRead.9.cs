/*
 * Reads stock quantity records of two subtypes, composition outputs and manual adjustments, from
 * one MongoDB collection within a date range. Both methods turn the dates into ObjectIds and
 * compare document Ids against them, since an ObjectId begins with its creation timestamp and so
 * Id order follows insertion time. Results are materialized into lists before returning.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<EstoqueQuantidadeComposicao> ObterSaidaEstoqueQuantidadeComposicao(DateTime dataInicial, DateTime dataFinal)
        {
            // Date drops the time part, so a start of 14:30 counts from midnight of that day; the
            // upper bound goes through ToFinalDia instead.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // OfType limits the query to documents stored as this subtype.
            return Collection.OfType<EstoqueQuantidadeComposicao>()
                               .AsQueryable()
                               .Where(x => x.Id >= idDataInicial &&
                                           x.Id <= idDataFinal)
                               .ToList()
                               .ToListEmptyWhenNull();
        }

        public IEnumerable<EstoqueQuantidadeAjusteManual> ObterAjusteManual(DateTime dataInicial, DateTime dataFinal, string estoqueReferencia)
        {
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // With no reference given, adjustments for every stock reference in the range are
            // returned.
            if (estoqueReferencia.IsEmpty())
            {
                return Collection.OfType<EstoqueQuantidadeAjusteManual>()
                    .AsQueryable()
                    .Where(x => x.Id >= idDataInicial &&
                                 x.Id <= idDataFinal)
                     .ToList()
                     .ToListEmptyWhenNull();
            }
            else
            {
                return Collection.OfType<EstoqueQuantidadeAjusteManual>()
                                 .AsQueryable()
                                 .Where(x => x.Id >= idDataInicial &&
                                             x.Id <= idDataFinal &&
                                             x.EstoqueReferencia.Equals(estoqueReferencia.TryParseReferencia()))
                                 .ToList()
                                 .ToListEmptyWhenNull();
            }

        }
    }
}
