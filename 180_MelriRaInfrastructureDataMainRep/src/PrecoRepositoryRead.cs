/*
 * Reads prices and their history from MongoDB. GetIn loads prices through the base repository,
 * then fills each one with the active price tables and promotions. The history methods query the
 * ItemPreco collection, keep only subtype T, and group entries. Grouping uses the date part of
 * each ObjectId's creation time, and each group becomes one PrecoHistorico built from its last
 * item. The period queries turn their boundary dates into ObjectIds, so comparing Ids acts as a
 * time range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MongoDB.Driver;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PrecoRepositoryRead : RepositoryRead<Preco>, IRepositoryRead<Preco>, IPrecoRepositoryRead
    {
        public override IEnumerable<Preco> GetIn<TField>(System.Linq.Expressions.Expression<Func<Preco, TField>> field, IEnumerable<TField> fieldData)
        {
            var precos = base.GetIn(field, fieldData);
            return Preencher(precos);
        }

        /// <summary>
        /// Active price tables and promotions are loaded once per call with ToList and shared by
        /// every Preco. Select is lazy, so each Preco's Preencher runs only when the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<Preco> Preencher(IEnumerable<Preco> precos)
        {
            var resultadoTabelaPreco = this.GetCollection<TabelaPreco>().Find<TabelaPreco>(x => x.Ativo).ToList();
            var resultadoPromocoes = this.GetCollection<Promocao>().Find<Promocao>(x => x.Ativo).ToList();

            return precos.Select(x => x.Preencher(resultadoTabelaPreco, resultadoPromocoes));
        }

        public IEnumerable<PrecoHistorico> ObterPrecoHistorico<T>(ObjectId precoReferencia) where T : ItemPreco
        {
            // Grouping happens in memory after ToList, keyed by value and creation day. For
            // example, 10 at 09:00 and 10 at 15:00 on one day collapse into one entry, while 10
            // then 12 on one day give two.
            return this.GetCollection<ItemPreco>().OfType<T>().Aggregate().Match(x => x.PrecoReferencia.Equals(precoReferencia)).ToList()
                .GroupBy(x => new { x.Valor, DataCriacao = x.Id.CreationTime.Date }).ToList()
                .Select(x => new PrecoHistorico(((ItemPreco)x.Last()).Valor, ((ItemPreco)x.Last()).Id, ((ItemPreco)x.Last()).PrecoReferencia, ((ItemPreco)x.Last()).NomeUsuario));
        }

        public IDictionary<ObjectId, List<PrecoHistorico>> ObterPrecosHistorico<T>(IEnumerable<ObjectId> precosReferencia) where T : ItemPreco
        {
            // Distinct prevents a duplicate-key exception in ToDictionary. An empty list skips the
            // database query entirely.
            var referencias = precosReferencia.Distinct().ToList();
            var itens = referencias.Any() ? this.GetCollection<ItemPreco>().OfType<T>().Aggregate().Match(x => referencias.Contains(x.PrecoReferencia)).ToList() : new List<T>();
            var itensPorPreco = itens.ToLookup(x => x.PrecoReferencia);
            // A reference with no matching items maps to an empty list, because a lookup returns
            // an empty sequence for a missing key.
            return referencias.ToDictionary(referencia => referencia, referencia =>
                itensPorPreco[referencia]
                .GroupBy(x => new { x.Valor, DataCriacao = x.Id.CreationTime.Date })
                .Select(x => new PrecoHistorico(((ItemPreco)x.Last()).Valor, ((ItemPreco)x.Last()).Id, ((ItemPreco)x.Last()).PrecoReferencia, ((ItemPreco)x.Last()).NomeUsuario)).ToList());
        }

        public IEnumerable<PrecoHistorico> ObterPrecoHistoricoPeriodo<T>(DateTime dataInicial, DateTime dataFinal) where T : ItemPreco
        {
            // These ObjectIds carry the dates as their timestamp, so comparing Ids filters by
            // creation time.
            var idInicial = ObjectId.GenerateNewId(dataInicial);
            var idFinal = ObjectId.GenerateNewId(dataFinal);

            return this.GetCollection<ItemPreco>().OfType<T>().Aggregate().Match(x => x.Id >= idInicial && x.Id <= idFinal).ToList()
                .GroupBy(x => new { x.PrecoReferencia, x.Valor, DataCriacao = x.Id.CreationTime.Date }).ToList()
                .Select(x => new PrecoHistorico(((ItemPreco)x.Last()).Valor, ((ItemPreco)x.Last()).Id, ((ItemPreco)x.Last()).PrecoReferencia, ((ItemPreco)x.Last()).NomeUsuario));
        }

        public IEnumerable<PrecoHistorico> ObterTodosPrecosHistoricoPeriodo<T>(IEnumerable<ObjectId> precosReferencia, DateTime dataInicial, DateTime dataFinal) where T : ItemPreco
        {
            // Widens the range to start at midnight of dataInicial and end at whatever
            // HelperDate.ToFinalDia returns for dataFinal.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            // Unlike the other methods, grouping runs on the server and uses only PrecoReferencia.
            // Each reference therefore yields one entry, built from the last matched document, and
            // Valor is cast to decimal.
            return this.GetCollection<ItemPreco>().OfType<T>().Aggregate().Match(x => precosReferencia.Contains(x.PrecoReferencia) && x.Id >= idInicial && x.Id <= idFinal)
                .Group(x => x.PrecoReferencia,
                    g => new
                    {
                        Id = g.Last<T>().Id,
                        PrecoReferencia = g.Last<T>().PrecoReferencia,
                        Valor = g.Last<T>().Valor,
                        NomeUsuario = g.Last<T>().NomeUsuario
                    }).ToList()
                .Select(x => new PrecoHistorico((decimal)x.Valor, x.Id, x.PrecoReferencia, x.NomeUsuario));
        }
    }
}
