/*
 * Builds two reports from stored movements. The first lists the items of one supplier's products
 * that appear on concluded output fiscal documents, with one row per company, product and unit
 * price. The second sums the net value of non-cancelled items by movement type and month over one
 * calendar year. To do this, it pages through the results and aggregates them in parallel. Both
 * reports build their query by nesting MovimentacaoSpecification calls, where each call wraps the
 * specification returned by the one inside it.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using System.Linq;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Loads the supplier's product relations first, because their product references drive
        /// both the movement query and the per-item filter. When consolidado is true, movements of
        /// all active companies are included; otherwise only those of the user's company. The
        /// result is a flat list with one ItemMovimentadoDto per company, product and unit price.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ProdutosVendidosPorFornecedor(DateTime dataInicial,
            DateTime dataFinal, string fornecedorReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var itens =
                _itemRelacaoProdutoServicoEmpresaFornecedorRead.Find(
                    ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorFornecedor(
                        ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.All(), fornecedorReferencia))
                    .ToListEmptyWhenNull();

            // Read from the innermost call outward: active entities (per company unless
            // consolidated), concluded, emitted within the date range, holding the supplier's
            // products. That result is And-ed with an OR chain of seven document types, then
            // returns are excluded, and finally the consumer-invoice and financial-item filter is
            // applied.
            var movimentacoesFiltrado =
                _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification
                        .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                            MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                                MovimentacaoSpecification.And(
                                    MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                                        MovimentacaoSpecification.PorDataHoraEmissao(
                                            MovimentacaoSpecification.PorSituacaoConcluido(
                                                !consolidado
                                                    ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                                                        usuarioIdentity.IdEmpresa)
                                                    : EntitySpecification<Movimentacao>.Ativo()),
                                            dataInicial,
                                            dataFinal),
                                        itens.Select(x => (ObjectId) x
                                                .ProdutoServicoEmpresaReferencia)
                                            .ToArray()),
                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                        MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                        MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                            MovimentacaoSpecification
                                                                .PorTipo<CupomFiscal>()))))))))));

            // Groups by the company's person reference. The CNPJ/CPF and name come from the
            // group's last movement, so if these differ between movements of the same company, the
            // last one wins.
            var empresas = movimentacoesFiltrado.GroupBy(movimentacao => new {movimentacao.Empresa.PessoaReferencia})
                .Select(x => new {Empresa = x.Last().Empresa.CpfCnpjFormatado, RazaoSocial = x.Last().Empresa.Nome, x.Key.PessoaReferencia})
                .ToListEmptyWhenNull();

            var model = new List<ItemMovimentadoDto>();
            foreach (var empresa in empresas)
            {
                // Checks each item's product against the supplier list again, because a movement
                // may also carry items of other products. Cancelled items are dropped, as are
                // items whose fiscal operation does not move both stock and finance.
                var itensDocumentoFiscalDtos =
                    movimentacoesFiltrado
                        .Where(x => x.Empresa.PessoaReferencia == empresa.PessoaReferencia)
                        .ToListEmptyWhenNull()
                        .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                            .Where(i => !i.Cancelado &&
                                        i.OperacaoFiscal.MovimentaEstoque &&
                                        i.OperacaoFiscal.MovimentaFinanceiro &&
                                        i.ProdutoServicoEmpresaReferencia.In(
                                            itens.Select(x => (ObjectId) x.ProdutoServicoEmpresaReferencia)
                                                .ToArray())))
                        .ToListEmptyWhenNull();

                // Groups by product and unit price, then takes every field from the group's last
                // item, so quantities and totals are not summed. For example, two items of product
                // P at 10.00 with quantities 3 and 5 give a single row with quantity 5.
                // ValorUnitario adds the item's other expenses to its price.
                model.AddRange(
                    itensDocumentoFiscalDtos.Select(x =>
                        new
                        {
                            x.ProdutoServicoEmpresaReferencia,
                            CodigoInterno = x.ProdutoServico.CodigoInterno,
                            CodigoBarras = x.To<IItemDocumentoFiscalProduto>()?.Produto?.CodigoBarras,
                            CodigoFornecedor = itens
                                .FirstOrDefault(x2 => x2.ProdutoServicoEmpresaReferencia.Equals(
                                    x.ProdutoServicoEmpresaReferencia))?.CodigoFornecedor,
                            x.ProdutoServico.Descricao,
                            x.Quantidade,
                            x.PrecoUnitario,
                            TotalDesconto = x.TotalDesconto,
                            Total = x.Total,
                            EstoqueMovimentacao = x.To<IItemDocumentoFiscalProduto>()?.EstoqueMovimentacao,
                            x.TotalOutrasDespesas
                        })
                        .GroupBy(x => new {x.ProdutoServicoEmpresaReferencia, x.PrecoUnitario})
                        .Select(x => new ItemMovimentadoDto
                        {
                            Empresa = empresa.Empresa,
                            RazaoSocial = empresa.RazaoSocial,
                            ProdutoServicoEmpresaReferencia = x.Key.ProdutoServicoEmpresaReferencia.ToString(),
                            CodigoInterno = x.Last().CodigoInterno,
                            CodigoBarras = x.Last().CodigoBarras,
                            CodigoFornecedor = x.Last().CodigoFornecedor,
                            Descricao = x.Last().Descricao,
                            Quantidade = x.Last().Quantidade,
                            ValorUnitario = x.Last().PrecoUnitario + x.Last().TotalOutrasDespesas,
                            ValorDesconto = x.Last().TotalDesconto,
                            ValorTotal = x.Last().Total,
                            EstoqueMovimentacao = x.Last().EstoqueMovimentacao,
                            TotalOutrasDespesas = x.Last().TotalOutrasDespesas
                        }));
            }

            return model;
        }

        /// <summary>
        /// Returns one row per movement-type short description, holding twelve monthly sums of
        /// TotalLiquido for non-cancelled items. Only the user's company is covered, and only
        /// concluded movements of normal emission finality with accounted origin dated within the
        /// given year.
        /// </summary>
        public async Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorTipoDto>>
            ObterTotalMovimentacoesPorMesPorTipo(int ano, IUsuarioIdentity usuarioIdentity)
        {
            var dataInicial = new DateTime(ano, 1, 1);
            var dataFinal = new DateTime(ano, 12, 31);

            var spec = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dataInicial, dataFinal)),
                        MovimentacaoOrigem.OrigemContabilizada)));

            // Builds the expression once and reuses it for every page request.
            var specification = spec.SatisfiedBy();
            const int pageSizeFetch = 500;
            int skip = 0;

            // Concurrent because the per-thread finalizers below merge into it from several
            // threads at once. Keys ignore case, so type descriptions that differ only in casing
            // share one row.
            var acumuladoGlobal = new ConcurrentDictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase);

            List<Movimentacao> pedidosEmpresa;
            // Pages are fetched at skip 0, 500, 1000 and so on until an empty page comes back. For
            // example, 1,200 movements give pages of 500, 500 and 200, then the request at skip
            // 1500 is empty and the loop breaks. A short page therefore still triggers one more
            // fetch.
            do
            {
                var lote = await _movimentacaoRepositoryRead.FindPagedAsync(specification, skip, pageSizeFetch);
                pedidosEmpresa = lote.ToList();
                skip += pageSizeFetch;
                if (!pedidosEmpresa.Any()) break;

                // Each worker thread gets its own dictionary from the init delegate, so the body
                // adds to it without locking. The finalizer then merges each thread's dictionary
                // into acumuladoGlobal. Parallelism is half the processor count, but never below
                // two.
                Parallel.ForEach(pedidosEmpresa,
                    new ParallelOptions { MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2) },
                    () => new Dictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase),
                    (movimentacao, loopState, localDict) =>
                    {
                        var itensPedidos = movimentacao.Itens.Where(item => !item.Cancelado);

                        foreach (var pedido in itensPedidos)
                        {
                            // Key and month depend only on the movement, not the item. Months 1 to
                            // 12 map to array indexes 0 to 11; for example, a March emission adds
                            // to index 2.
                            var key = movimentacao.Tipo.RetornarDescricaoCurta();
                            int indexMes = movimentacao.DataHoraEmissao.Month;

                            if (!localDict.TryGetValue(key, out var arrMeses))
                            {
                                arrMeses = new decimal[12];
                                localDict[key] = arrMeses;
                            }

                            arrMeses[indexMes - 1] += pedido.TotalLiquido;
                        }

                        return localDict;
                    },
                    localDict =>
                    {
                        foreach (var kvp in localDict)
                        {
                            // The first dictionary to reach a key has its array stored as the
                            // global array. Later arrays for that key are added into it element by
                            // element, in place.
                            acumuladoGlobal.AddOrUpdate(kvp.Key,
                                kvp.Value,
                                (key, existing) =>
                                {
                                    for (int i = 0; i < 12; i++)
                                        existing[i] += kvp.Value[i];
                                    return existing;
                                });
                        }
                    });

            } while (pedidosEmpresa.Any());

            // Returns an empty sequence when no movement matched in any page.
            if (!acumuladoGlobal.Any()) return Enumerable.Empty<DadosRelatorioTotalMovimentacoesPorMesPorTipoDto>();

            // Maps each type's twelve-slot array to the monthly columns, where index 0 is January
            // and index 11 is December. The projection is lazy and runs when the caller enumerates
            // it.
            return acumuladoGlobal.Select(kvp =>
            {
                var tipo = kvp.Key;
                var m = kvp.Value;
                return new DadosRelatorioTotalMovimentacoesPorMesPorTipoDto
                {
                    Tipo = tipo,
                    Janeiro = m[0],
                    Fevereiro = m[1],
                    Marco = m[2],
                    Abril = m[3],
                    Maio = m[4],
                    Junho = m[5],
                    Julho = m[6],
                    Agosto = m[7],
                    Setembro = m[8],
                    Outubro = m[9],
                    Novembro = m[10],
                    Dezembro = m[11]
                };
            });
        }

        /// <summary>
        /// Pairs a Vendedor string with a decimal Fator.
        /// </summary>
        private class RateioVendedorEspecie
        {
            public string Vendedor { get; set; }
            public decimal Fator { get; set; }
        }
    }
}
