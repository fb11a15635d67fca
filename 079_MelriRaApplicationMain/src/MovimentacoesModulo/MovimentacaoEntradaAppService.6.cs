/*
 * Builds purchase suggestions for the products of the user's company. Products are selected
 * through specifications and optional filters, then narrowed by a stock-condition code. One query
 * loads concluded internal sales records and fiscal documents in the date range for all the kept
 * products, and each product's moved quantity over that period is turned into a daily rate. That
 * rate gives a suggested quantity for the ordering and freight days, and a quantity to order after
 * stock and safety stock. Products whose stock is an EstoqueGrade get per-cell results from
 * CalculoSugestaoCompraGrade, whose total replaces the product-level quantity to order.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.ApplicationServices;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Application.Main.Dto.MovimentacoesModulo.Cupons;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Arquivos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Arquivos.DocumentosFiscaisEletronicosManifestacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Arquivos.DocumentosFiscaisEletronicosManifestacao.Especificos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OpcoesOperacoesFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.TransferenciasCtes;
using MelriRa.Domain.Main.Services;
using MelriRa.Domain.Main.Services.CalculoImpostoSer;
using MelriRa.Domain.Main.Services.DFeServices.NFeServices;
using MelriRa.Domain.Main.Services.LoggerServices;
using MelriRa.Domain.Main.Services.LoggerServices.LogBuilder;
using MelriRa.Domain.Main.Services.ManifestacaoServices;
using MelriRa.Domain.Main.Services.SugestoesCompraSer;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enums.CadastrosModulo.TabelaPreco;
using MelriRa.Infrastructure.Crosscutting.Enums.CadastrosModulo.Tributacao;
using MelriRa.Infrastructure.Crosscutting.Enums.CadastrosModulo.Tributacao.OpcoesFiscais;
using MelriRa.Infrastructure.Crosscutting.Enums.DFe;
using MelriRa.Infrastructure.Crosscutting.Enums.DFe.Manifestacao;
using MelriRa.Infrastructure.Crosscutting.Enums.DFe.Manifestacao.Especificos;
using MelriRa.Infrastructure.Crosscutting.Enums.MovimentacoesModulo;
using MelriRa.Infrastructure.Crosscutting.Enums.MovimentacoesModulo.OpcoesFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Rules;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using ExtensionMethods;
using MongoDB.Bson;
using MoreLinq;
using NClone;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        #region Métodos

        /// <summary>
        /// Returns one SugestaoCompraDto per product kept by the filters. mostrarProdutos.Codigo
        /// picks the stock condition. estoqueSeguranca set to 0 means each product's own minimum
        /// stock is used instead. All work runs synchronously before the returned task is created.
        /// </summary>
        public async Task<IEnumerable<SugestaoCompraDto>> ObterSugestaoCompra(DateTime dataInicial, DateTime dataFinal, int estoqueSeguranca, int frequenciaSugestao, int diasFrete, string produtoReferencia, string marcaReferencia, string subGrupoReferencia, string localizacaoReferencia, CodigoDescricaoDto mostrarProdutos, IUsuarioIdentity usuarioIdentity)
        {
            // Stays empty when no product passes the filters, so the caller gets an empty sequence
            // rather than null.
            var resultado = new List<SugestaoCompraDto>();

            try
            {
                // Base specification for the product type, the active flag and the user's company.
                // Each optional filter below wraps the previous specification, so all the
                // conditions are combined.
                ISpecification<ProdutoServicoEmpresa> specProdutoEmpresa =
                    ProdutoServicoSpecifications.PorTipoProduto(
                        ProdutoServicoEmpresaSpecifications.PorEmpresa(
                            ProdutoServicoEmpresaSpecifications.PorAtivo(),
                            usuarioIdentity.IdEmpresa));

                // The reference string is parsed by HelperObjectId.TryParseReferencia before
                // filtering, so a specific product can be requested.
                if (!HelperString.IsNullOrEmpty(produtoReferencia))
                    specProdutoEmpresa = ProdutoServicoEmpresaSpecifications.PorProdutoServicoEmpresaReferencia(specProdutoEmpresa, HelperObjectId.TryParseReferencia(produtoReferencia));

                // The brand, subgroup and location filters apply only when no product reference
                // was given. A product reference therefore overrides them.
                if (!HelperString.IsNullOrEmpty(marcaReferencia) && HelperString.IsNullOrEmpty(produtoReferencia))
                    specProdutoEmpresa = ProdutoServicoEmpresaSpecifications.PorMarca(specProdutoEmpresa, marcaReferencia);

                if (!HelperString.IsNullOrEmpty(subGrupoReferencia) && HelperString.IsNullOrEmpty(produtoReferencia))
                    specProdutoEmpresa = ProdutoServicoEmpresaSpecifications.PorSubGrupo(specProdutoEmpresa, subGrupoReferencia);

                if (!HelperString.IsNullOrEmpty(localizacaoReferencia) && HelperString.IsNullOrEmpty(produtoReferencia))
                    specProdutoEmpresa = ProdutoServicoEmpresaSpecifications.PorLocalizacao(specProdutoEmpresa, localizacaoReferencia);

                // Products are loaded through FindApenasEstoque. Each entry is later converted
                // with HelperObject.To<ProdutoEmpresa> to read its Estoque.
                var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.FindApenasEstoque(specProdutoEmpresa);

                // Holds the products kept by the stock-condition switch; only this list drives the
                // movement query and the loop.
                var produtosEmpresaFiltrado = new List<ProdutoServicoEmpresa>();

                // Codes 1 to 7 each keep products by a stock comparison and exclude products with
                // null Estoque. Any other code keeps every loaded product, including those without
                // stock.
                switch (mostrarProdutos.Codigo)
                {
                    // Keeps products with a quantity below zero, for example -2.
                    case 1: // Estoque negativo.
                        produtosEmpresaFiltrado = produtosEmpresa
                            .Where(produto =>
                            {
                                var estoque = HelperObject.To<ProdutoEmpresa>(produto).Estoque;

                                if (estoque == null) return false;

                                return estoque.Quantidade < 0;
                            })
                            .ToList();

                        break;

                    // Keeps products whose minimum is set above zero and whose quantity is at or
                    // below it. With a minimum of 5, quantities of 5 and 3 pass and 6 does not.
                    case 2:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                     .Where(a =>
                                     {
                                         var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                         if (estoque != null && estoque.QuantidadeMinima > 0 && HelperObject.To<ProdutoEmpresa>(a).Estoque?.QuantidadeMinima >= HelperObject.To<ProdutoEmpresa>(a).Estoque?.Quantidade) return true;
                                         return false;
                                     })
                                     .ToList());

                        break;

                    // Same as code 2 but strict: with a minimum of 5, a quantity of 5 is dropped
                    // and 4 passes.
                    case 3:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                    .Where(a =>
                                    {
                                        var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                        if (estoque != null && estoque.QuantidadeMinima > 0 && HelperObject.To<ProdutoEmpresa>(a).Estoque?.QuantidadeMinima > HelperObject.To<ProdutoEmpresa>(a).Estoque?.Quantidade) return true;
                                        return false;
                                    })
                                    .ToList());

                        break;

                    // Keeps products whose maximum is set above zero and whose quantity has
                    // reached it. With a maximum of 10, quantities of 10 and 12 pass.
                    case 4:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                    .Where(a =>
                                    {
                                        var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                        if (estoque != null && estoque.QuantidadeMaxima > 0 && HelperObject.To<ProdutoEmpresa>(a).Estoque?.Quantidade >= HelperObject.To<ProdutoEmpresa>(a).Estoque?.QuantidadeMaxima) return true;
                                        return false;
                                    })
                                    .ToList());

                        break;

                    // Strict version of code 4: with a maximum of 10, only quantities above 10
                    // pass.
                    case 5:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                       .Where(a =>
                                       {
                                           var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                           if (estoque != null && estoque.QuantidadeMaxima > 0 && HelperObject.To<ProdutoEmpresa>(a).Estoque?.Quantidade > HelperObject.To<ProdutoEmpresa>(a).Estoque?.QuantidadeMaxima) return true;
                                           return false;
                                       })
                                       .ToList());

                        break;

                    // Keeps products whose stock quantity is exactly zero.
                    case 6:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                  .Where(a =>
                                  {
                                      var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                      if (estoque != null && estoque.Quantidade == 0) return true;
                                      return false;
                                  })
                                  .ToList());

                        break;

                    // Keeps products with any positive stock quantity.
                    case 7:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa
                                 .Where(a =>
                                 {
                                     var estoque = HelperObject.To<ProdutoEmpresa>(a).Estoque;
                                     if (estoque != null && estoque.Quantidade > 0) return true;
                                     return false;
                                 })
                                 .ToList());

                        break;

                    // Code 0 or any unlisted code keeps the whole list unchanged.
                    default:
                        produtosEmpresaFiltrado.AddRange(produtosEmpresa.ToList());
                        break;
                }

                // A single query covers all filtered products rather than one query per product.
                // It keeps active movements of the company with an emission date from the start of
                // dataInicial up to dataFinal.ToFinalDia(). The movements must be concluded and of
                // internal origin, and must be either a RegistroVenda or a DocumentoFiscal.
                var movimentacoesSaida = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.PorProdutoServicoReferencia(
                            MovimentacaoSpecification.PorOrigem(
                                MovimentacaoSpecification.PorSituacaoConcluido(
                                    MovimentacaoSpecification.PorDataEmissao(
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                        dataInicial.Date,
                                        dataFinal.ToFinalDia())),
                                eOrigemMovimentacao.Interno),
                            produtosEmpresaFiltrado.Select(x => x.ProdutoServicoReferencia).ToArray()),
                        MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                            MovimentacaoSpecification.PorTipo<DocumentoFiscal>())));

                // Each product is processed against the same preloaded movements, so the cost
                // grows with products times movement items.
                foreach (var produtoServicoEmpresa in produtosEmpresaFiltrado)
                {
                    // Flattens the fiscal-document items of all loaded movements. It keeps only
                    // items that are not cancelled, whose fiscal operation moves stock and that
                    // belong to this product. The items are sorted by DataHora.
                    var movimentacoesIn = movimentacoesSaida
                        .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                            .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque &&
                                        HelperBool.In(i.ProdutoServico.ProdutoServicoReferencia, produtoServicoEmpresa.ProdutoServicoReferencia))).ToListEmptyWhenNull().OrderBy(x => x.DataHora);

                    // Sums the quantity of the matching items, for example 30 units sold in the
                    // period.
                    var quantidadeMovimentada = movimentacoesIn.Where(x => x.ProdutoServico.ProdutoServicoReferencia.Equals(produtoServicoEmpresa.ProdutoServicoReferencia)).Sum(x => x.Quantidade);

                    var diasEntreDatas = HelperDate.QuantosDiasEntreDatas(dataFinal, dataInicial);

                    // When the day count between the dates is 0, as for a single-day range, it is
                    // recomputed from the day after dataFinal so the period does not count as zero
                    // days.
                    var dias = diasEntreDatas.Equals(0) ? HelperDate.QuantosDiasEntreDatas(dataFinal.AddDays(1), dataInicial) : HelperDate.QuantosDiasEntreDatas(dataFinal, dataInicial);
                    // Daily rate is the moved quantity divided by the days, for example 30 / 15 =
                    // 2. A non-positive day count yields zero instead of dividing.
                    var vendaDiaria = dias > 0 ? quantidadeMovimentada / dias : decimal.Zero;
                    // The suggestion covers the ordering frequency plus freight days and is
                    // rounded up. For example, 2 per day times (7 + 3) gives 20, and a rate of
                    // 1.25 times 10 gives 12.5, which rounds up to 13.
                    var sugestao = Math.Ceiling(vendaDiaria * (frequenciaSugestao + diasFrete));
                    // A non-zero estoqueSeguranca applies to every product. With 0, the product's
                    // QuantidadeMinima is used, or zero when the product has no stock.
                    var estoqueSegurancaProduto = estoqueSeguranca.Equals(0) ? HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Estoque?.QuantidadeMinima ?? decimal.Zero : estoqueSeguranca;

                    var fornecedoreRepository = _relacaoProdutoServicoEmpresaFornecedorRepositoryRead;

                    // Supplier relations are looked up by the product-company id as a string.
                    // Their names are joined with "; " into Fornecedor below.
                    var pessoas = fornecedoreRepository.Get(produtoServicoEmpresa?.Id.ToStringEmptyWhenDefault());

                    // Missing descriptions, codes, units and brands become empty strings. Missing
                    // stock quantities become zero, and a missing last purchase date becomes
                    // DateTime.MinValue.
                    var sugestaoCompraDto = new SugestaoCompraDto
                    {
                        ProdutoDescricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        UnidadeMedida = (produtoServicoEmpresa.ProdutoServico.UnidadeMedida?.Sigla).ToStringEmptyWhenNull(),
                        Marca = (HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Produto?.Marca?.Descricao).ToStringEmptyWhenNull(),
                        ProdutoReferencia = produtoServicoEmpresa.ProdutoServicoReferencia.ToString(),
                        ProdutoEmpresaReferencia = produtoServicoEmpresa.Id.ToString(),
                        CodigoBarras = HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Produto?.CodigoBarras.ToStringEmptyWhenNull(),
                        QuantidadeEstoqueAtual = HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Estoque?.Quantidade ?? decimal.Zero,
                        Saldo = HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Estoque?.QuantidadeSaldo ?? decimal.Zero,
                        QuantidadeVendidaPeriodo = quantidadeMovimentada,
                        VendaDiaria = vendaDiaria,
                        Sugestao = sugestao,
                        QuantidadePedir = Math.Ceiling(sugestao - ((HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Estoque?.Quantidade ?? decimal.Zero) - estoqueSegurancaProduto)),
                        DataUltimaCompra = HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa)?.DataUltimaCompra ?? DateTime.MinValue,
                        Fornecedor = string.Join("; ", pessoas.Select(x => x.Nome.ToStringEmptyWhenNull())).ToStringEmptyWhenNull()
                    };

                    // Adiciona as grades no resultado caso o produto possua grade.
                    if (HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa).Estoque is EstoqueGrade estoqueGrade)
                    {
                        // Grid cells are taken from the stock movement of each matched item that
                        // is also an IItemProduto. Items without an IEstoqueBase movement are
                        // dropped before their cells are flattened.
                        var itensMovimentacaoGrade = movimentacoesIn
                            .OfType<IItemProduto>()
                            .Select(x => x.EstoqueMovimentacao as IEstoqueBase)
                            .Where(x => x != null)
                            .SelectMany(x => x.Itens.ToListEmptyWhenNull()).ToList();

                        // Calcula sugestão de compra da grade.
                        var celulasEstoque = CalculoSugestaoCompraGrade.Calcular(estoqueGrade, itensMovimentacaoGrade, dias, frequenciaSugestao, diasFrete, (decimal)estoqueSegurancaProduto);

                        // Maps each computed cell to a grid DTO, keeping its row, column, barcode,
                        // stock figures and suggestion values.
                        sugestaoCompraDto.Grades = celulasEstoque.Select(celula => new SugestaoCompraGradeDto
                        {
                            EstoqueReferencia = celula.EstoqueReferencia.ToString(),
                            Linha = celula.Linha,
                            Coluna = celula.Coluna,
                            CodigoBarras = celula.CodigoBarras,
                            QuantidadeEstoqueAtual = celula.QuantidadeEstoqueAtual,
                            Saldo = celula.Saldo,
                            QuantidadeVendidaPeriodo = celula.QuantidadeVendida,
                            VendaDiaria = celula.VendaDiaria,
                            Sugestao = celula.Sugestao,
                            QuantidadePedir = celula.QuantidadePedir
                        }).ToList();

                        // For grid products the product-level quantity to order is replaced by the
                        // sum of the cells' quantities. The value computed above is then
                        // discarded.
                        sugestaoCompraDto.QuantidadePedir = celulasEstoque.Sum(celula => celula.QuantidadePedir);
                    }

                    // Every product in the filtered list adds exactly one DTO, even when it had no
                    // movements in the period.
                    resultado.Add(sugestaoCompraDto);
                }
            }
            catch (Exception e)
            {

                // Any failure is printed to the console and rethrown with its original stack, so
                // no partial result is returned.
                Console.WriteLine(e);
                throw;
            }

            // The list is already complete here. StartNew only wraps it in a task, so awaiting
            // adds no concurrency to the work above.
            return await Task.Factory.StartNew(() => resultado);
        }

        #endregion Métodos

    }
}
