/*
 * Write-side repository code for per-company product records stored in MongoDB. CorrelacionarNcms
 * visits each active head-office company's products and looks up each product's NCM code in a
 * correlation service. When a replacement code exists and can be resolved for the company's state,
 * it saves the new code, and it returns report rows only for products that had several
 * correlations. UpdateMany forwards a caller-built bulk update, and RemoverTributacoesEmbutidas
 * strips named fields from raw documents in batches of 200, returning how many were modified.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>,
        IProdutoServicoEmpresaRepositoryWrite
    {
        /// <summary>
        /// The procedure string is compared against three exact literals. In the
        /// several-correlations case, any other value leaves ncmAtualizado empty and still goes on
        /// to the lookup further down.
        /// </summary>
        public IList<ProdutoCorrelacaoNcmDto> CorrelacionarNcms(string procedimentoAAdotarEmCasoDeVariosResultados)
        {
            var produtosCorrelacaoNcm = new List<ProdutoCorrelacaoNcmDto>();

            // Only Pessoa documents that are both active and Matriz are processed, so other Pessoa
            // types are not visited here.
            var matrizes = GetCollection<Pessoa>().Find(x => x.Ativo && x is Matriz).ToList();

            // Every ProdutoServico is loaded once before the loops, so the per-record lookup below
            // is an in-memory search rather than one query per record.
            var produtosEmpresa = _produtoServicoRepositoryRead.Find(new TrueSpecification<ProdutoServico>()).ToList();

            foreach (var emitente in matrizes)
            {
                var produtosServicosEmpresa = GetCollection<ProdutoServicoEmpresa>()
                    .Find(x => x.EmpresaReferencia.Equals(emitente.Id)).ToList();

                foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
                {
                    var ncmCodigo = produtoServicoEmpresa.NcmNbs.Codigo;
                    var correlacoesNcm =
                        CorrelacaoNcmValueObjectService.ObterPorCodigoOriginal(ncmCodigo)
                            .ToListEmptyWhenNull();

                    // A record changes only when the service returns at least one correlation and
                    // none of the destination codes, after ApenasNumeros, already equals the
                    // current code. Otherwise the record is left untouched and not reported.
                    if (correlacoesNcm.Any() && !correlacoesNcm.Any(x => x.CodigoDestino.ApenasNumeros().Equals(ncmCodigo)))
                    {
                        var ncmAtualizado = string.Empty;

                        // With several correlations the caller's procedure picks the result. The
                        // report's code and description come from the ProdutoServico matched by
                        // ProdutoServicoReferencia.
                        if (correlacoesNcm.Count > 1)
                        {
                            var produtoServico =
                               produtosEmpresa.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.ProdutoServicoReferencia));

                            switch (procedimentoAAdotarEmCasoDeVariosResultados)
                            {
                                // The report row is added here, before the code is resolved below.
                                // It is therefore present even if that lookup finds nothing and no
                                // update happens.
                                case "Assumir o primeiro NCM correlativo":
                                    ncmAtualizado =
                                        correlacoesNcm.FirstOrDefault()?.CodigoDestino.ApenasNumeros();

                                    produtosCorrelacaoNcm.Add(new ProdutoCorrelacaoNcmDto
                                    {
                                        Empresa = emitente.Nome.ToStringEmptyWhenNull(),
                                        CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull(),
                                        Descricao = produtoServico.Descricao.ToStringEmptyWhenNull(),
                                        NcmAnterior = ncmCodigo.ToStringEmptyWhenNull(),
                                        NcmAtual = ncmAtualizado.ToStringEmptyWhenNull()
                                    });
                                    break;

                                // This branch is the same as the previous one, except that the
                                // last correlation in the service's order is taken instead of the
                                // first.
                                case "Assumir o último NCM correlativo":
                                    ncmAtualizado =
                                        correlacoesNcm.LastOrDefault()?.CodigoDestino.ApenasNumeros();

                                    produtosCorrelacaoNcm.Add(new ProdutoCorrelacaoNcmDto
                                    {
                                        Empresa = emitente.Nome.ToStringEmptyWhenNull(),
                                        CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull(),
                                        Descricao = produtoServico.Descricao.ToStringEmptyWhenNull(),
                                        NcmAnterior = ncmCodigo.ToStringEmptyWhenNull(),
                                        NcmAtual = ncmAtualizado.ToStringEmptyWhenNull()
                                    });
                                    break;

                                // This reports the record with the old and new code equal. The
                                // continue skips the lookup and Update, so nothing is written for
                                // it.
                                case "Manter o atual NCM":
                                    produtosCorrelacaoNcm.Add(new ProdutoCorrelacaoNcmDto
                                    {
                                        Empresa = emitente.Nome.ToStringEmptyWhenNull(),
                                        CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull(),
                                        Descricao = produtoServico.Descricao.ToStringEmptyWhenNull(),
                                        NcmAnterior = produtoServicoEmpresa.NcmNbs.Codigo.ToStringEmptyWhenNull(),
                                        NcmAtual = produtoServicoEmpresa.NcmNbs.Codigo.ToStringEmptyWhenNull()
                                    });
                                    continue;
                            }
                        }
                        else
                        {
                            // A single correlation is applied directly and produces no report row.
                            ncmAtualizado = correlacoesNcm.FirstOrDefault()?.CodigoDestino.ApenasNumeros();
                        }

                        // The new code is resolved for the IBGE state code of the company's main
                        // national address. A null result leaves the stored record unchanged.
                        var ncmNbsRetorno = _ncmnbsService.ObterPorCodigo(ncmAtualizado, emitente.Carteira
                                .EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge);

                        if (ncmNbsRetorno.IsNotNull())
                        {
                            produtoServicoEmpresa.SetarNcmNbs(ncmNbsRetorno);
                            // Each changed record is written with its own Update call rather than
                            // in a batch.
                            Update(produtoServicoEmpresa);
                        }
                    }
                }
            }

            return produtosCorrelacaoNcm;
        }

        public void UpdateMany(FilterDefinition<ProdutoServicoEmpresa> filter,UpdateDefinition<ProdutoServicoEmpresa> update)
        {
            // The filter and update go straight to the typed collection; the modified count is not
            // returned.
            Collection.UpdateMany(filter, update);
        }

        public long RemoverTributacoesEmbutidas(params string[] campos)
        {
            // This opens an untyped BsonDocument view of the same collection, so documents are
            // handled as raw BSON and any listed field name can be removed.
            var collection = Collection.Database.GetCollection<BsonDocument>(Collection.CollectionNamespace.CollectionName);
            var filtro = Builders<BsonDocument>.Filter;

            // The first pass fetches only the _id of documents that contain at least one of the
            // listed fields.
            var ids = collection.Find(filtro.Or(campos.Select(campo => filtro.Exists(campo)))).Project(Builders<BsonDocument>.Projection.Include("_id")).ToList().Select(documento => documento["_id"]).ToList();

            var resultado = 0L;

            // Ids are grouped by index/200. For example, 450 ids form groups 0 and 1 with 200 ids
            // each and group 2 with 50.
            foreach (var grupo in ids.Select((id, indice) => new { id, indice }).GroupBy(x => x.indice/200, x => x.id))
            {
                // Each batch is re-read in full, the fields are removed in memory, and each
                // document is replaced whole by an _id-keyed ReplaceOneModel.
                var modelos = collection.Find(filtro.In("_id", grupo)).ToList().Select(documento =>
                {
                    foreach (var campo in campos)
                    {
                        documento.Remove(campo);
                    }

                    return new ReplaceOneModel<BsonDocument>(filtro.Eq("_id", documento["_id"]), documento);
                }).ToList();

                // If a batch returns no documents, for instance because they were removed since
                // the first pass, no empty BulkWrite is sent.
                if (modelos.Any())
                {
                    // ModifiedCount is summed, so the result counts documents actually changed,
                    // not documents matched.
                    resultado += collection.BulkWrite(modelos).ModifiedCount;
                }
            }

            return resultado;
        }
    }
}
