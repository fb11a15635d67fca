/*
 * Builds turnover figures for one company's products that share a reference, over a period that
 * starts at a given date. A MongoDB aggregation joins each company product to its product record,
 * subgroup and stock, then filters by company and reference. The stock quantity records dated from
 * the start day are loaded into memory. Each product's opening quantity is computed from those
 * records, and it is paired with the stock's current total.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        public Task<IEnumerable<RotatividadeProdutoEmpresa>> GetRotatividadeProdutosEmpresaByReferenciaAsync(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, string produtoServicoEmpresaReferencia)
        {
            // The outer method returns the task of the local async function, so any failure inside
            // it reaches the caller through that task.
            return StartAsync();
            async Task<IEnumerable<RotatividadeProdutoEmpresa>> StartAsync()
            {
                var specification = ProdutoServicoEmpresaSpecifications.PorProdutosServicosReferencia(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa), produtoServicoEmpresaReferencia);

                // Each lookup and unwind pair replaces a reference with the joined document.
                // PreserveNullAndEmptyArrays keeps a company product even when no match is found.
                // The Match stage runs only after all three joins, and its result is read as
                // ProdutoEmpresa.
                var produtosDeposito = await 
                        Collection.Aggregate()
                            .Lookup(
                                foreignCollectionName: AggregateEx.CollectionName<ProdutoServico>(),
                                localField: "ProdutoServicoReferencia",
                                @as: "ProdutoServico",
                                foreignField: "_id"
                            )
                            .Unwind(
                                field: "ProdutoServico",
                                options: new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                                {
                                    PreserveNullAndEmptyArrays = true
                                }
                            )
                            .Lookup(
                                foreignCollectionName: AggregateEx.CollectionName<SubGrupo>(),
                                localField: "ProdutoServico.SubGrupoReferencia",
                                @as: "ProdutoServico.SubGrupo",
                                foreignField: "_id"
                            )
                            .Unwind(
                                field: "ProdutoServico.SubGrupo",
                                options: new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                                {
                                    PreserveNullAndEmptyArrays = true
                                }
                            )
                            .Lookup(
                                foreignCollectionName: AggregateEx.CollectionName<Estoque>(),
                                localField: "EstoqueReferencia",
                                @as: "Estoque",
                                foreignField: "_id"
                            )
                            .Unwind(
                                field: "Estoque",
                                options: new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                                {
                                    PreserveNullAndEmptyArrays = true
                                }
                            )
                            .Match(specification.SatisfiedBy())
                            .As<ProdutoEmpresa>()
                            .ToListAsync();

                // ObjectIds start with a creation timestamp, so an id built from midnight of the
                // start day sorts before every id created from that moment on. For example, a
                // start of 10:30 on a day becomes 00:00 of that day.
                var idInicial = ObjectId.GenerateNewId(dataInicial.Date);

                // Movement records are selected by their emission date from the start of the day,
                // not by the time they were inserted.
                var estoqueQuantidadeMovimentacao = GetCollection<EstoqueQuantidade>().AsQueryable().Where(x => ((EstoqueQuantidadeMovimentacao)x).DataEmissao >= dataInicial.Date).ToList();

                // All other quantity records have no emission date, so they are selected by the
                // creation time carried in their ObjectId.
                var estoqueQuantidadeDiferenteMovimentacao = GetCollection<EstoqueQuantidade>().AsQueryable().Where(x => !(x is EstoqueQuantidadeMovimentacao) && x.Id >= idInicial).ToList();

                // Select is lazy, so CalcularQuantidadeInicial runs again each time the returned
                // sequence is enumerated. It is handed both in-memory lists in full.
                var result = produtosDeposito.Select(produtoEmpresa =>
                {
                    var quantidadeInicial = produtoEmpresa.CalcularQuantidadeInicial(estoqueQuantidadeMovimentacao, estoqueQuantidadeDiferenteMovimentacao);

                    return new RotatividadeProdutoEmpresa()
                    {
                        Quantidade = Math.Abs(quantidadeInicial),
                        Estoque = produtoEmpresa.Estoque,
                        ProdutoEmpresa = produtoEmpresa,
                        QuantidadeAtual = Math.Abs(produtoEmpresa.Estoque.QuantidadeTotal),
                    };
                });

                return result;
            }
        }
    }
}
