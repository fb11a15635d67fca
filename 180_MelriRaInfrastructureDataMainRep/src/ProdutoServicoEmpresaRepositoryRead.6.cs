/*
 * Builds a product/service movement report over a date window by reading per-company product
 * records from MongoDB and joining each to its product, optional subgroup and optional stock
 * record. For each record it queries the movement collection for matching item lines, then fills
 * the quantity and value totals. Stock-backed products (ProdutoEmpresa) get totals from stock
 * quantity movements, fuel entries and opening balances. Every other record gets totals from its
 * own item lines.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        public IEnumerable<MovimentacaoProdutoServicoDto> ObterMovimentacoesProdutoServico(string idProdutoServico, DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // Every search starts from the product/service reference;
            // HelperObjectId.TryParseReferencia turns the incoming string id into the stored
            // reference form.
            var filter = Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.ProdutoServicoReferencia, HelperObjectId.TryParseReferencia(idProdutoServico));

            // When not consolidated, the search is limited to the caller's company; when
            // consolidated, rows for every company holding the product are returned, one DTO each.
            if (!consolidado)
                filter &= Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.EmpresaReferencia, HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            // The plain Unwind of ProdutoServico drops any record with no matching product, so
            // later code can use produtoServico without a null check. SubGrupo and Estoque keep
            // PreserveNullAndEmptyArrays, so a missing subgroup or stock still yields a row, which
            // is why Subgrupo falls back to an empty string.
            var listProdutoServicoEmpresa = Collection.Aggregate().Match(filter)
                .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<ProdutoServico>(), nameof(ProdutoServicoEmpresa.ProdutoServicoReferencia), "_id", "ProdutoServico")
                .Unwind("ProdutoServico")
                .Lookup<BsonDocument>(AggregateEx.CollectionName<SubGrupo>(), "ProdutoServico.SubGrupoReferencia", "_id", "ProdutoServico.SubGrupo")
                .Unwind("ProdutoServico.SubGrupo", new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true })
                .Lookup<ProdutoServicoEmpresa>(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                .Unwind("Estoque", new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true })
                .As<ProdutoServicoEmpresa>().ToList();

            var retorno = new List<MovimentacaoProdutoServicoDto>();

            foreach (var produtoServicoEmpresa in listProdutoServicoEmpresa)
            {
                var produtoServico = produtoServicoEmpresa.ProdutoServico;
                // Itens runs one movement query per record. NotaFiscalCompra documents are dated
                // by DataHoraEntradaSaida and all others by DataHoraEmissao, both between
                // dataInicial.Date and dataFinal.ToFinalDia(). Only situation codes 2 and 14
                // count. Only the item lines pointing at this exact company-product id are kept
                // and converted with ToItemDto.
                var produtoServicoDto = new MovimentacaoProdutoServicoDto()
                {
                    CodigoInterno = produtoServico.CodigoInterno,
                    Descricao = produtoServico.Descricao,
                    Unidade = produtoServico.UnidadeMedida.Sigla,
                    Subgrupo = produtoServico.SubGrupo?.Descricao ?? string.Empty,
                    Itens = GetCollection<Movimentacao>().Find(x =>
                        //Verifica se a movimentação está no intervalo
                        ((x is NotaFiscalCompra && ((NotaFiscalCompra)x).DataHoraEntradaSaida >= dataInicial.Date && ((NotaFiscalCompra)x).DataHoraEntradaSaida <= dataFinal.ToFinalDia()) ||
                         (!(x is NotaFiscalCompra) && x.DataHoraEmissao >= dataInicial.Date && x.DataHoraEmissao <= dataFinal.ToFinalDia())) &&
                         (x.Situacao.Codigo == 2 || x.Situacao.Codigo == 14) &&
                         //E que possui este ProdutoServico
                         x.ItensBase.Any(i => i.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresa.Id))).ToList().SelectMany(x => x.ItensBase.Where(i => i.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresa.Id)).Select(i => i.ToItemDto())).ToListEmptyWhenNull()
                };

                // Only ProdutoEmpresa records take the stock path.
                if (produtoServicoEmpresa is ProdutoEmpresa produtoEmpresa)
                {
                    // These in-window stock movements, filtered by DataEmissao, feed the entry
                    // totals, the sale totals and the grade breakdown.
                    var estoquesMovimentacoesNoPeriodo = GetCollection<EstoqueQuantidadeMovimentacao>().Find(x => x.EstoqueReferenciaParent.Equals(produtoEmpresa.EstoqueReferencia) && x.DataEmissao >= dataInicial.Date && x.DataEmissao <= dataFinal.ToFinalDia()).ToList();

                    produtoServicoDto.QuantidadeEntrada = estoquesMovimentacoesNoPeriodo.OfType<EstoqueQuantidadeMovimentacaoEntrada>().Sum(x => x.Quantidade);
                    produtoServicoDto.TotalEntrada = estoquesMovimentacoesNoPeriodo.OfType<EstoqueQuantidadeMovimentacaoEntrada>().Sum(x => x.TotalLiquido);
                    produtoServicoDto.QuantidadeEmEstoque = produtoEmpresa.Estoque.Quantidade;

                    var saidas = estoquesMovimentacoesNoPeriodo.OfType<EstoqueQuantidadeMovimentacaoSaida>().Sum(x => x.Quantidade);

                    // Fuel records are windowed by ObjectId rather than by a date field:
                    // GenerateNewId(date) builds an id whose timestamp is that date, so the range
                    // selects records created inside the window.
                    var saidasCombustivel = GetCollection<EstoqueQuantidade>()
                                .Find(x => x is EstoqueQuantidadeCombustivelSaida &&
                                x.EstoqueReferenciaParent.Equals(produtoEmpresa.EstoqueReferencia) &&
                                x.Id >= ObjectId.GenerateNewId(dataInicial.Date) &&
                                x.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia())).ToList().Sum(x => x.Quantidade);

                    var retornosCombustivel = GetCollection<EstoqueQuantidade>()
                                .Find(x => x is EstoqueQuantidadeCombustivpelriNorno &&
                                x.EstoqueReferenciaParent.Equals(produtoEmpresa.EstoqueReferencia) &&
                                x.Id >= ObjectId.GenerateNewId(dataInicial.Date) &&
                                x.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia())).ToList().Sum(x => x.Quantidade);

                    // Worked example: saidas = -5, saidasCombustivel = -3 and retornosCombustivel
                    // = 2 give (-8) * -1 - 2 = 6.
                    produtoServicoDto.QuantidadeSaida = (saidas + saidasCombustivel) * -1 - retornosCombustivel;

                    produtoServicoDto.TotalSaida = estoquesMovimentacoesNoPeriodo.OfType<EstoqueQuantidadeMovimentacaoSaida>().Sum(x => x.TotalLiquido);

                    // idData stamps the end of the first day, so the opening balance takes in
                    // records created up to and including that day.
                    var idData = ObjectId.GenerateNewId(dataInicial.ToFinalDia());

                    // The stock filter runs in the database, while the id cutoff and ordering run
                    // in memory over every record of this stock.
                    var quantidadesIniciais = GetCollection<EstoqueQuantidade>().Find(x => x.EstoqueReferenciaParent.Equals(produtoEmpresa.EstoqueReferencia)).ToList().Where(x => x.Id <= idData).OrderBy(x => x.Id).ToList();

                    // When HelperObject.IsExactlyObject holds for every record up to the cutoff,
                    // the opening quantity is the sum of the EstoqueQuantidadeInicial records;
                    // otherwise it is derived backwards from current stock.
                    if (quantidadesIniciais.All(x => HelperObject.IsExactlyObject<EstoqueQuantidade>(x)))
                        produtoServicoDto.QuantidadeInicial = quantidadesIniciais.Where(x => x is EstoqueQuantidadeInicial).Sum(x => x.Quantidade);
                    else
                    {
                        // Worked example: 10 in stock + 6 out - 4 in gives an opening quantity of
                        // 12.
                        produtoServicoDto.QuantidadeInicial = produtoServicoDto.QuantidadeEmEstoque + produtoServicoDto.QuantidadeSaida - produtoServicoDto.QuantidadeEntrada;
                    }

                    produtoServicoDto.DataCadastroProduto = produtoEmpresa.DataInclusao;
                    // ObterGradesVendidas gets the same in-window movements used above, so grades
                    // cover the same period as the totals.
                    produtoServicoDto.Grades = ObterGradesVendidas(produtoEmpresa, estoquesMovimentacoesNoPeriodo);
                }
                else
                {
                    // Without stock, all four totals come from the item lines matched above, so
                    // entry and exit figures use the same sums.
                    produtoServicoDto.QuantidadeEntrada = produtoServicoDto.Itens.Sum(x => x.Quantidade);
                    produtoServicoDto.TotalEntrada = produtoServicoDto.Itens.Sum(x => x.TotalLiquido);
                    produtoServicoDto.QuantidadeSaida = produtoServicoDto.Itens.Sum(x => x.Quantidade);
                    produtoServicoDto.TotalSaida = produtoServicoDto.Itens.Sum(x => x.TotalLiquido);
                }

                // One DTO is added per record that survived the product join.
                retorno.Add(produtoServicoDto);
            }

            return retorno;
        }
    }
}
