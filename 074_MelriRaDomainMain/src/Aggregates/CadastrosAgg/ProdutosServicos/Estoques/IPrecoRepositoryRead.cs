/*
 * Reads price history for Preco records. Every query is generic over T, which must derive from
 * ItemPreco, so the caller picks the price item type whose history comes back.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IPrecoRepositoryRead : IRepositoryRead<Preco>
    {
        IEnumerable<PrecoHistorico> ObterPrecoHistorico<T>(ObjectId precoReferencia) where T : ItemPreco;
        /// <summary>
        /// Takes many references and returns a dictionary keyed by each price ObjectId, with a list
        /// of history entries as the value.
        /// </summary>
        IDictionary<ObjectId, List<PrecoHistorico>> ObterPrecosHistorico<T>(IEnumerable<ObjectId> precosReferencia) where T : ItemPreco;
        /// <summary>
        /// Filters by period only, with no reference argument, while the next member narrows the
        /// same date range to the given references.
        /// </summary>
        IEnumerable<PrecoHistorico> ObterPrecoHistoricoPeriodo<T>(DateTime dataInicial, DateTime dataFinal) where T : ItemPreco;
        IEnumerable<PrecoHistorico> ObterTodosPrecosHistoricoPeriodo<T>(IEnumerable<ObjectId> precosReferencia, DateTime dataInicial, DateTime dataFinal) where T : ItemPreco;
    }
}
