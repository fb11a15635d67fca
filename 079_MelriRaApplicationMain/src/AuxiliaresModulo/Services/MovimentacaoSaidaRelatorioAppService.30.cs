/*
 * Builds two sales reports from movement records. The monthly report takes the sub-periods from
 * HelperDateTime.QuebrarPeriodoEmDias and queries each one in parallel, reading pages of 500. It
 * keeps the qualifying fiscal items and merges them by product, company product, month and year.
 * Each row is then filled in with product data and stock quantity from batched lookups. The
 * fueling report reads completed origin-101 movements for one person. It turns the fuel items of
 * fiscal documents into rows, taking the driver, km and plate from the document's observation
 * text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Core.Base;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Ufs;
using MelriRa.Domain.Main.Aggregates.FiscalAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using ProdutoServicoEmpresaEntity = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa;


namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public IEnumerable<VendasPorProdutoMensalDto> ObterVendasPorProdutoMensal(DateTime dataInicial, DateTime dataFinal, string idEmpresa, IEnumerable<string> idProdutoServico = null)
        {
            // Each period is a pair read as Item1 (start) and Item2 (end) by the query built
            // below.
            var periodos = HelperDateTime.QuebrarPeriodoEmDias(dataInicial, dataFinal, 1);
            var idsProdutoServico =
                (idProdutoServico ?? Enumerable.Empty<string>()).Where(id => !string.IsNullOrEmpty(id))
                    .Select(x => HelperObjectId.TryParseReferencia(x))
                    .ToList();
            // Each worker builds its own list and adds it here once. Only that single Add per
            // period needs the thread-safe bag.
            var resultadosParciais = new ConcurrentBag<List<Parcial>>();
            // The worker limit is half the processor count, but never below 2. With 8 cores it is
            // 4, and with 2 cores it is 2 rather than 1.
            Parallel.ForEach(periodos,
                    new ParallelOptions()
                    {
                        MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2)
                    }, periodo =>
                    {
                        var resultado = new List<Parcial>();
                        var specificationBase = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                        MovimentacaoSpecification.PorDataEmissao(
                                            MovimentacaoSpecification.PorSituacaoConcluido(
                                                MovimentacaoSpecification.PorOrigem(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), 101)),
                                            periodo.Item1, periodo.Item2)));
                        // The product filter is applied in the query only when ids were given.
                        // Otherwise every qualifying movement of the period is read.
                        var specification = idsProdutoServico.Any()
                            ? MovimentacaoSpecification.PorProdutoServicoReferencia(specificationBase, idsProdutoServico)
                            : specificationBase;

                        // Paging starts at 0 and moves ahead 500 per round. The loop stops only
                        // when a page comes back empty, so there is always one final query that
                        // returns nothing.
                        int skip = 0;
                        List<Movimentacao> vendas;
                        do
                        {
                            vendas = _movimentacaoRepositoryRead.FindPaged(specification.SatisfiedBy(), skip, 500).ToList();

                            skip += 500;

                            foreach (var movimentacao in vendas)
                            {
                                // Only items that implement IItemDocumentoFiscal, are not
                                // cancelled, and whose fiscal operation moves both stock and
                                // finance are counted.
                                foreach (var item in movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro))
                                {
                                    // This check is repeated per item because a matching movement
                                    // can also hold items of other products.
                                    if (!idsProdutoServico.Any() || idsProdutoServico.Contains(item.ProdutoServico.ProdutoServicoReferencia))
                                    {
                                        // Month and year come from the item's own DataHora, not
                                        // from the movement's date.
                                        resultado.Add(new Parcial
                                        {
                                            ProdutoServicoReferencia = item.ProdutoServico.ProdutoServicoReferencia,
                                            ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia,
                                            Mes = item.DataHora.Month,
                                            Ano = item.DataHora.Year,
                                            Quantidade = item.Quantidade,
                                            Total = item.Total
                                        });
                                    }
                                }
                            }
                        }
                        while (vendas.Any());

                        // Periods with no matching items add nothing to the bag.
                        if (resultado.Any())
                        {
                            resultadosParciais.Add(resultado);
                        }
                    });

            // Partials from all periods are merged here. For example, two partials with the same
            // product, company product and month, with quantities 2 and 3 and totals 10 and 15,
            // become one row with quantity 5 and total 25.
            var resultadoAgrupado = resultadosParciais.SelectMany(r => r)
                .GroupBy(x => new
                {
                    x.ProdutoServicoReferencia,
                    x.ProdutoServicoEmpresaReferencia,
                    x.Mes,
                    x.Ano
                })
                .Select(g => new
                {
                    g.Key.ProdutoServicoReferencia,
                    g.Key.ProdutoServicoEmpresaReferencia,
                    g.Key.Mes,
                    g.Key.Ano,
                    Quantidade = g.Sum(x => x.Quantidade),
                    TotalVenda = g.Sum(x => x.Total)
                })
                .ToList();


            // The lookups are batched by the distinct references in the grouped rows. Only company
            // products of type ProdutoEmpresa are kept, and their EstoqueReferencia values select
            // the stocks.
            var produtos = _produtoServicoRepositoryRead.GetIn(x=>x.Id, resultadoAgrupado.Select(x => x.ProdutoServicoReferencia).Distinct());
            var produtosEmpresa =
                _produtoServicoEmpresaRepositoryRead.GetIn(x=>x.Id, resultadoAgrupado.Select(x => x.ProdutoServicoEmpresaReferencia).Distinct())
                     .OfType<ProdutoEmpresa>();
            var estoques = _estoqueRepositoryRead.GetIn(x=>x.Id, produtosEmpresa.Select(item => item.EstoqueReferencia).Distinct());

            var dictProdutos = produtos.ToDictionary(x => x.Id, x => x);
            // Company products are keyed by their product reference, so ToDictionary needs each
            // product reference to appear only once among them.
            var dictProdutosEmpresa = produtosEmpresa.ToDictionary(x => x.ProdutoServicoReferencia, x => x);
            var dictEstoques = estoques.ToDictionary(x => x.Id, x => x);

            return resultadoAgrupado.Select(g =>
            {
                var produto = dictProdutos.GetValueOrDefault(g.ProdutoServicoReferencia);
                // The company product is found through the product's Id, not through the row's
                // ProdutoServicoEmpresaReferencia.
                var produtoEmpresa = produto != null ? dictProdutosEmpresa.GetValueOrDefault(produto.Id) : null;
                var estoque = produtoEmpresa != null ? dictEstoques.GetValueOrDefault(produtoEmpresa.EstoqueReferencia) : null;

                // A missing product leaves CodigoInterno and Descricao null. A missing company
                // product or stock gives EstoqueAtual 0.
                return new VendasPorProdutoMensalDto
                {
                    CodigoInterno = produto?.CodigoInterno.ToStringEmptyWhenNull(),
                    Descricao = produto?.Descricao.ToStringEmptyWhenNull(),
                    MesAno = new DateTime(g.Ano, g.Mes, 1).ToString("Y"),
                    Data = new DateTime(g.Ano, g.Mes, 1),
                    Quantidade = g.Quantidade,
                    TotalVenda = g.TotalVenda,
                    EstoqueAtual = estoque != null ? estoque.Quantidade : 0m
                };
            }).ToList();
        }


        public IEnumerable<MovimentacaoComDadosDoVeiculoDto> AbastecimentoPorClientePlaca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia)
        {
            // The filters are completed status, origin 101, the given person and the emission date
            // range. No company filter is applied.
            IEnumerable<Movimentacao> movimentacoes = _movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorPessoa(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            MovimentacaoSpecification.PorOrigem(101)), pessoaReferencia),
                    dataInicial, dataFinal));

            var retorno = new List<MovimentacaoComDadosDoVeiculoDto>();

            // Only movements that are DocumentoFiscal are used, and only their
            // IItemSaidaCombustivel items.
            foreach (var movimentacao in movimentacoes.OfType<DocumentoFiscal>())
            {
                // The observation is split on carriage returns. Segments 0, 1 and 2 are read as
                // driver, km and plate. From each segment only the text between the first and
                // second colon is taken, so "Km:1500" gives 1500.
                var dados = movimentacao.Observacao.Split('\r');
                retorno.AddRange(
                    movimentacao.Itens.OfType<IItemSaidaCombustivel>().Select(item => new MovimentacaoComDadosDoVeiculoDto
                    {
                        Combustivel = item.ProdutoServico.Descricao,
                        DataHora = movimentacao.DataHora,
                        Preco = item.ValorUnitario.GetValueOrDefault(),
                        Valor = item.Total,
                        Quantidade = item.Quantidade,
                        NomeMotorista = dados[0].Split(':')[1],
                        KmVeiculo = Decimal.Parse(dados[1].Split(':')[1]),
                        PlacaVeiculo = dados[2].Split(':')[1],
                    }));
            }
            // The result is empty when no fiscal document with fuel items matches.
            return retorno;
        }
    }
}
