/*
 * Builds product and service report data for the reports module. Each public method reads through
 * the injected read repositories and returns DTOs, either through a projection class or by filling
 * them here. The annual comparison runs twelve months in turn, and each month runs two concurrent
 * queries, one per year. The price-table report does its work on the thread pool and fans out over
 * products with Parallel.ForEach into a concurrent queue, then sorts the queue. The ST-retained
 * balance report loads every open balance for the selected products in one query and sums them per
 * product in memory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Passes every filter straight to the repository query. The projection only maps the
        /// returned rows to DTOs.
        /// </summary>
        public async Task<IEnumerable<RotatividadeProdutoDto>> ObterRotatividadeProdutos(DateTime dataInicial, DateTime dataFinal,
            string marcaReferencia, string subgrupoReferencia, string fornecedorReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var rotatividades = await _produtoServicoEmpresaRepositoryRead.ObterRotatividadeProdutos(dataInicial, dataFinal, marcaReferencia,
                subgrupoReferencia, fornecedorReferencia, consolidado, usuarioIdentity);

            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(rotatividades);
        }

        /// <summary>
        /// The header fields come from the product loaded by the parsed reference. The per-month
        /// quantities come from ObterComparativoMes.
        /// </summary>
        public async Task<ComparativoAnualDto> ComparativoAnualSaidasPorProduto(int anoA, int anoB, string produtoServicoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            var produtoServico = _produtoServicoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia));
            var resultado = new ComparativoAnualDto { CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull(), Descricao = produtoServico.Descricao.ToStringEmptyWhenNull() };
            var comparativos = new List<ComparativoMesDto>();

            // Each month is awaited before the next one starts, so the twelve months make 24
            // repository calls in sequence, running in pairs.
            for (int mes = 1; mes <= 12; mes++)
                comparativos.Add(await ObterComparativoMes(mes, anoA, anoB, produtoServicoEmpresaReferencia, usuarioIdentity));

            // Sorting by Mes gives the months in order from 1 (January) to 12.
            resultado.Meses = comparativos.OrderBy(x => x.Mes);

            return resultado;
        }

        /// <summary>
        /// Covers one calendar month in both years and returns the outgoing quantity for each year,
        /// or zero when that year has no row.
        /// </summary>
        private async Task<ComparativoMesDto> ObterComparativoMes(int mes, int anoA, int anoB, string produtoServicoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            // DateTime throws ArgumentOutOfRangeException for a month outside 1 to 12. Each end
            // date uses DaysInMonth for its own year, so February ends on day 29 in a leap year
            // and on day 28 otherwise.
            var dataAnoAInicial = new DateTime(anoA, mes, 1);
            var dataAnoAFinal = new DateTime(anoA, mes, DateTime.DaysInMonth(anoA, mes));
            var dataAnoBInicial = new DateTime(anoB, mes, 1);
            var dataAnoBFinal = new DateTime(anoB, mes, DateTime.DaysInMonth(anoB, mes));

            // Both queries start before either is awaited, so the two years are read concurrently.
            var tarefaAnoA = _produtoServicoEmpresaRepositoryRead.ComparativoAnualSaidasPorProduto(dataAnoAInicial, dataAnoAFinal,
                produtoServicoEmpresaReferencia, usuarioIdentity);
            var tarefaAnoB = _produtoServicoEmpresaRepositoryRead.ComparativoAnualSaidasPorProduto(dataAnoBInicial, dataAnoBFinal,
                produtoServicoEmpresaReferencia, usuarioIdentity);

            await Task.WhenAll(tarefaAnoA, tarefaAnoB);

            // Only the first returned row counts. An empty result gives zero, through the
            // null-conditional and the null-coalescing operators.
            var quantidadeAnoA = (await tarefaAnoA).FirstOrDefault()?.QuantidadeSaida ?? decimal.Zero;
            var quantidadeAnoB = (await tarefaAnoB).FirstOrDefault()?.QuantidadeSaida ?? decimal.Zero;

            var meses = new[]
            {
                "Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho", "Julho",
                "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro"
            };

            // mes - 1 turns the month number into a zero-based index, so month 1 maps to
            // "Janeiro".
            return new ComparativoMesDto { Mes = mes, DescritivoMes = meses[mes - 1].ToStringEmptyWhenNull(), QuantidadeAnoA = quantidadeAnoA, QuantidadeAnoB = quantidadeAnoB };
        }

        /// <summary>
        /// Runs synchronously and maps the repository's stock-check rows straight to report DTOs.
        /// </summary>
        public IEnumerable<RelatorioConferenciaEstoqueDto> ObterConferenciaEstoques(string idEmpresa, string produtoServicoEmpresaReferencia)
        {
            var conferencias = _produtoServicoEmpresaRepositoryRead.ObterConferenciaEstoques(idEmpresa, produtoServicoEmpresaReferencia);
            return ConferenciaEstoqueProjection.ProjectedAsCollectionDto(conferencias);
        }

        public async Task<IEnumerable<RelatorioProdutoServicoTabelaPrecoDto>> ObterRelatorioProdutosServicosTabelaPreco(
            IEnumerable<string> tabelasPrecoReferencia, TipoProdutoServico tipoProdutoServico, int codigoTipoItem, IUsuarioIdentity usuarioIdentity)
        {
            // Task.Run moves the synchronous repository work and the parallel loop off the
            // caller's thread.
            return await Task.Run(() =>
             {

                 var specification = ProdutoServicoSpecifications.Ativo().PorTipo(tipoProdutoServico);

                 // A codigoTipoItem of -1 adds no item-type filter, so only the active and type
                 // conditions apply.
                 if (codigoTipoItem != -1)
                     specification = specification.PorTipoItem(codigoTipoItem);

                 var produtoServicoEmpresas = _produtoServicoEmpresaRepositoryRead.Find(specification, usuarioIdentity);
                 // An empty reference list selects every active price table. Otherwise it selects
                 // only the tables whose Id is among the parsed references.
                 var tabelasPrecos = tabelasPrecoReferencia.Any() ? _tabelaPrecoRepositoryRead.GetIn(x => x.Id, tabelasPrecoReferencia.Select(x => HelperObjectId.TryParseReferencia(x))) : _tabelaPrecoRepositoryRead.Find(EntitySpecification<TabelaPreco>.Ativo());
                 // A ConcurrentQueue is used because several Parallel.ForEach threads enqueue at
                 // the same time.
                 var lista = new ConcurrentQueue<RelatorioProdutoServicoTabelaPrecoDto>();

                 Parallel.ForEach(produtoServicoEmpresas, produtoServicoEmpresa =>
                 {

                     // The price items must be filled from the chosen tables before they are
                     // enumerated, because the loop below adds one report row per price-table
                     // item.
                     produtoServicoEmpresa.Preco.PreencherItensTabelaPreco(tabelasPrecos);

                     foreach (var itemTabelaPreco in produtoServicoEmpresa.Preco.ItensTabelaPreco)
                     {
                         // When To<ProdutoEmpresa>() returns null, Quantidade and QuantidadeSaldo
                         // fall back to zero. The cost, sale price and table fields are still
                         // filled in.
                         lista.Enqueue(new RelatorioProdutoServicoTabelaPrecoDto
                         {
                             CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                             Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                             Quantidade = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Estoque.Quantidade ?? decimal.Zero,
                             QuantidadeSaldo = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Estoque.QuantidadeSaldo ?? decimal.Zero,
                             PrecoCusto = produtoServicoEmpresa.ValorCusto,
                             PrecoVenda = produtoServicoEmpresa.Preco.Venda.Valor,
                             TabelaPrecoDescricao = itemTabelaPreco.TabelaPrecoDescricao,
                             TabelaPrecoPreco = itemTabelaPreco.Preco
                         });
                     }
                 });

                 // The enqueue order depends on thread scheduling, so sorting by Descricao makes
                 // the output order repeatable apart from rows that share a description.
                 return lista.OrderBy(x => x.Descricao).ToListEmptyWhenNull();
             });

        }

        /// <summary>
        /// Returns one row per product, with its stock, prices and the sums of its open ST-retained
        /// balances.
        /// </summary>
        public IEnumerable<SaldoStRetidoProdutoDto> ObterSaldoStRetidoPorProduto(IEnumerable<string> tributacoesEstaduaisReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas;

            // With no tax references, the active-product specification selects the products.
            // Otherwise products are matched on their state tax reference, and only those whose
            // ProdutoServico is active are kept.
            if (!tributacoesEstaduaisReferencia.Any())
                produtoServicoEmpresas = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity);
            else
                produtoServicoEmpresas = _produtoServicoEmpresaRepositoryRead
                    .GetIn(x => ((ProdutoEmpresa)x).TributacaoEstadualReferencia,
                    tributacoesEstaduaisReferencia.Select(x => HelperObjectId.TryParseReferencia(x)).ToList(), usuarioIdentity)
                    .Where(x => x.ProdutoServico.Ativo);

            // OfType keeps only ProdutoEmpresa instances, so services never reach the report.
            var produtoEmpresas = produtoServicoEmpresas.OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            // A single query loads the balances for all selected products. Cancelled balances and
            // those with no positive remaining amount are dropped.
            var saldosIcmsStRetido = _saldoIcmsStRetidoRepositoryRead.GetIn(x => x.ProdutoEmpresaReferencia,
                produtoEmpresas.Select(x => x.Id))
                .Where(x => !x.Cancelado && x.SaldoRestante > decimal.Zero)
                .ToListEmptyWhenNull();

            // Total is stock quantity times current sale price, so 10 units at 2.50 give 25.00.
            // The two ST fields sum the balances whose ProdutoEmpresaReferencia equals this
            // product's Id, and they are zero when no balance matches.
            return produtoEmpresas.Select(produtoEmpresa => new SaldoStRetidoProdutoDto
            {
                CodigoInterno = produtoEmpresa.Produto.CodigoInterno,
                Descricao = produtoEmpresa.Produto.Descricao,
                Ncm = produtoEmpresa.NcmNbs.Codigo,
                Quantidade = produtoEmpresa.Estoque.Quantidade,
                PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                PrecoUnitario = produtoEmpresa.Preco.PrecoVendaVigente,
                Total = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.PrecoVendaVigente,
                BaseCalculoStRetido = saldosIcmsStRetido.Where(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresa.Id)).Sum(x => x.BaseCalculoRetidoCompraSaldo),
                ValorStRetido = saldosIcmsStRetido.Where(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresa.Id)).Sum(x => x.ValorRetidoCompraSaldo)
            })
            .ToListEmptyWhenNull();
        }
    }
}
