/*
 * Recomputes stored fields on receivable installment documents in MongoDB, working through a
 * cursor in batches of about 1000. Three public methods pass a per-installment action into a
 * shared cursor loop. That loop hands each full batch to a writer, which can load the referenced
 * people once per batch, applies the action and bulk-updates only InformacoesPesquisa by Id.
 * PreencherDataEmissao runs its own loop that fills DataEmissao where the field is absent, taking
 * the date from each document's ObjectId.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ParcelaRecebimentoRepositoryWrite : RepositoryWrite<ParcelaRecebimento>, IParcelaRecebimentoRepositoryWrite
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public ParcelaRecebimentoRepositoryWrite(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public void AdicionarValorInformacoesPesquisaParcela()
        {
            // With preencherPessoas false no person query runs, so this action must not depend on
            // person data being filled in.
            AtualizarInformacoesPesquisaEmLote(preencherPessoas: false, atualizar: parcela =>
            {
                parcela.AdicionarValorInformacaoPesquisa();
            });
        }

        public void AdicionarFantasiaInformacoesPesquisaParcela()
        {
            AtualizarInformacoesPesquisaEmLote(preencherPessoas: true, atualizar: parcela =>
            {
                parcela.AdicionarValorInformacaoPesquisa();
                parcela.AdicionarFantasiaInformacaoPesquisa();
            });
        }

        public void PreencherDataEmissao()
        {
            var collection = GetCollection<ParcelaRecebimento>();

            // Exists(false) matches only documents where the field is absent, so a document
            // holding DataEmissao as null is not matched.
            FilterDefinition<ParcelaRecebimento> filter = Builders<ParcelaRecebimento>.Filter.Exists(x => x.DataEmissao, false);

            // Only _id is projected, so results come back as BsonDocument rather than full
            // installments; NoCursorTimeout keeps the cursor alive while batches are being
            // written.
            var findOptions = new FindOptions<ParcelaRecebimento, BsonDocument>
            {
                BatchSize = 1000,
                NoCursorTimeout = true,
                Projection = Builders<ParcelaRecebimento>.Projection.Include(x => x.Id)
            };

            var operacoes = new List<WriteModel<ParcelaRecebimento>>(1000);

            using (var cursor = collection.FindSync(filter, findOptions))
            {
                while (cursor.MoveNext())
                {
                    foreach (var dados in cursor.Current)
                    {
                        // AsObjectId throws if a document's _id is not an ObjectId.
                        var id = dados["_id"].AsObjectId;

                        // The ObjectId creation time is UTC, so it is converted to local time
                        // before taking the date; for example, 01:00 UTC in a UTC−3 zone becomes
                        // 22:00 on the previous day, which is the date stored.
                        operacoes.Add(new UpdateOneModel<ParcelaRecebimento>(Builders<ParcelaRecebimento>.Filter
                                                                                                         .Eq(x => x.Id, id),
                                                                           Builders<ParcelaRecebimento>.Update
                                                                                                       .Set(x => x.DataEmissao, TimeZoneInfo.ConvertTime(id.CreationTime, TimeZoneInfo.Local).Date)));
                    }

                    // The check runs once per server batch, not per document, so one flush can
                    // hold more than 1000 operations.
                    if (operacoes.Count < 1000)
                        continue;

                    collection.BulkWrite(operacoes, new BulkWriteOptions { IsOrdered = false });

                    operacoes.Clear();
                }
            }

            // Flushes the operations left over when the cursor ends, and is skipped when nothing
            // remains.
            if (operacoes.Any())
                collection.BulkWrite(operacoes, new BulkWriteOptions { IsOrdered = false });
        }

        public void RecriarInformacoesPesquisaParcela()
        {
            AtualizarInformacoesPesquisaEmLote(preencherPessoas: true, atualizar: parcela =>
            {
                parcela.RecriarInformacoesPesquisa();
            });
        }

        /// <summary>
        /// Runs over every installment, since the filter is empty. It collects whole documents and
        /// calls GravarInformacoesPesquisa every 1000 items, then once more for the remainder.
        /// </summary>
        private void AtualizarInformacoesPesquisaEmLote(bool preencherPessoas, Action<ParcelaRecebimento> atualizar)
        {
            var collection = GetCollection<ParcelaRecebimento>();

            var findOptions = new FindOptions<ParcelaRecebimento>
            {
                BatchSize = 1000,
                NoCursorTimeout = true
            };

            var lote = new List<ParcelaRecebimento>(1000);

            using (var cursor = collection.FindSync(Builders<ParcelaRecebimento>.Filter.Empty, findOptions))
            {
                while (cursor.MoveNext())
                {
                    foreach (var item in cursor.Current)
                    {
                        lote.Add(item);

                        // Checked per document, so every write except the last gets exactly 1000
                        // installments.
                        if (lote.Count < 1000)
                            continue;

                        GravarInformacoesPesquisa(collection, lote, preencherPessoas, atualizar);

                        lote.Clear();
                    }
                }
            }

            if (lote.Any())
                GravarInformacoesPesquisa(collection, lote, preencherPessoas, atualizar);
        }

        private void GravarInformacoesPesquisa(IMongoCollection<ParcelaRecebimento> collection, List<ParcelaRecebimento> lote, bool preencherPessoas, Action<ParcelaRecebimento> atualizar)
        {
            // A single query fetches the distinct PessoaReferencia values of the batch; for
            // example, 1000 installments referencing 3 people load 3 person records.
            var pessoas = preencherPessoas ? _pessoaRepositoryRead.GetIn(x => x.Id, lote.Select(x => x.PessoaReferencia).Distinct()).ToList() : null;

            var operacoes = new List<WriteModel<ParcelaRecebimento>>(lote.Count);

            foreach (var parcela in lote)
            {
                // Every installment receives the whole batch's person list, so Preencher must pick
                // its own person from it.
                if (pessoas != null)
                    parcela.Preencher(pessoas);

                atualizar(parcela);

                // Only InformacoesPesquisa is written back; any other in-memory change made by
                // Preencher or the action is not persisted.
                operacoes.Add(new UpdateOneModel<ParcelaRecebimento>(Builders<ParcelaRecebimento>.Filter
                                                                                                 .Eq(x => x.Id, parcela.Id),
                                                                     Builders<ParcelaRecebimento>.Update
                                                                                                 .Set(x => x.InformacoesPesquisa, parcela.InformacoesPesquisa)));
            }

            // Unordered, so one failed update does not stop the others in the batch.
            collection.BulkWrite(operacoes, new BulkWriteOptions { IsOrdered = false });
        }
    }
}
