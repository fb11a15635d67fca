/*
 * Builds a monthly cost, sales, profit and returns summary for the current user's company over a
 * date range. The work runs inside a Task.Factory.StartNew delegate. First the range is split into
 * periods, and each period's sales documents are read in batches of 1000. Two dictionaries built
 * across those batches cache products and services and their cost price histories. Each sold
 * item's cost is priced according to the chosen ValorEscriturarInventario and then grouped by
 * month. Return documents for the whole range are then read and grouped the same way, and their
 * monthly total is attached to the matching sales month by the month description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Infrastructure.Mapper.Entities.Contracts;
using MelriRa.Application.Main.Dto.AuxiliaresModulo.Relatorios;
using MelriRa.Application.Main.Dto.AuxiliaresModulo.Relatorios.VendasEstados;
using MelriRa.Application.Main.Dto.CadastrosModulo.Enderecos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core.Contracts.AuxiliaresModulo.VendasEstados;
using MelriRa.Domain.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Core.Contracts.CadastrosModulo.ProdutosServicos;
using MelriRa.Domain.Core.Contracts.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EnderecosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Enumerations;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Servicos.VendasEstados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Services;
using MelriRa.Domain.Main.ValueObjects.Fiscal.OperacoesFiscais.CfopBrasil;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Filters;
using MelriRa.Infrastructure.Crosscutting.Model.Results;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
  public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
  {
    /// <summary>
    /// The returned rows carry Mes, CustoTotal, VendaTotal, ValorLucro and Devolucao. DataHora is
    /// only used for grouping in the intermediate rows.
    /// </summary>
    public async Task<IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(
      DateTime dataInicial, DateTime dataFinal, ValorEscriturarInventario valorEscriturarInventario, IUsuarioIdentity usuarioIdentity)
    {
      // The delegate is synchronous, and the await only yields the list it returns.
      var teste = await Task.Factory
        .StartNew(() =>
        {
          var resultado = new List<LucroProdutoVendidoDemonstrativoResultadoDto>();
          // Lookups here are shared by every period and batch and by the returns pass below, so
          // each reference is added once and reused.
          var produtosServicos = new Dictionary<ObjectId, ProdutoServicoEmpresa>();
          // Filled only in the ValorCustoAtualProdutoOuUltimoRegistroHistorico mode, keyed by the
          // id of a product's Preco.
          var historicosPrecoCusto = new Dictionary<ObjectId, List<PrecoHistorico>>();

          // GeradorPeriodos receives the argument 15, and the queries below run once per resulting
          // period.
          var periodos = new GeradorPeriodos().ObterPeriodos(dataInicial, dataFinal, 15);

          foreach (Periodo periodo in periodos)
          {
            // Keeps active, concluded documents of the user's company whose emission date lies in
            // the period and whose type is one of the seven listed. Documents with the Devolucao
            // nature are excluded, and the outermost filter is applied last.
            ISpecification<Movimentacao> specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
              MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                MovimentacaoSpecification.And(
                  MovimentacaoSpecification.PorData(
                    MovimentacaoSpecification.PorSituacaoConcluido(
                      EntityEmpresaSpecification<Movimentacao>
                        .AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                    new Emissao(),
                    periodo.Inicio,
                    periodo.Fim),
                  MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                    MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                      MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                          MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                            MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                              MovimentacaoSpecification.PorTipo<CupomFiscal>())))))))));

            // Loads documents in batches of up to 1000, so only one batch of movements is held at
            // a time.
            foreach (List<Movimentacao> documentosFiscais in
              _movimentacaoRepositoryRead.FindSemXmlHistoricosEmLotes(specification, 1000))
            {
              // Products for the whole batch are registered before the item query so that
              // ObterProdutoServico can find them in the dictionary.
              AdicionarProdutosServicos(produtosServicos,
                documentosFiscais.SelectMany(x => x.ItensBase.Select(i => i.ProdutoServicoEmpresaReferencia)));
              // Only auxiliary-document items are used, and only those that are not cancelled,
              // whose fiscal operation moves the financial side, and whose product resolves to a
              // non-null value.
              var itensVendidos = (
                  from documentoFiscal in documentosFiscais
                  from item in documentoFiscal.Itens.OfType<IItemDocumentoAuxiliar>()
                  let produtoServico = ObterProdutoServico(produtosServicos, item.ProdutoServicoEmpresaReferencia)
                  where produtoServico != null &&
                        !item.Cancelado &&
                        item.OperacaoFiscal.MovimentaFinanceiro
                  select new { Item = item, ProdutoServico = produtoServico })
                .ToList();

              // Price histories are only needed when cost comes from the historical record.
              // Services are skipped because they are priced from ValorCusto.
              if (valorEscriturarInventario ==
                  ValorEscriturarInventario.ValorCustoAtualProdutoOuUltimoRegistroHistorico)
              {
                AdicionarHistoricosPrecoCusto(historicosPrecoCusto,
                  itensVendidos.Where(x => !(x.ProdutoServico is ServicoEmpresa))
                    .Select(x => x.ProdutoServico.Preco.Id));
              }

              // Cost per unit is chosen as follows. A service uses ValorCusto, the historical mode
              // uses the history price before the item's DataHora, ValorMedioCompras uses
              // ValorCustoMedio, and any other mode uses PrecoUltimaCompra. For example, quantity
              // 3 at cost 10 with TotalLiquido 45 gives custo 30 and valorLucro 15.
              resultado.AddRange(
                from itemVendido in itensVendidos
                let item = itemVendido.Item
                let produtoServico = itemVendido.ProdutoServico
                let precoEntrada = produtoServico is ServicoEmpresa ?
                  produtoServico.ValorCusto :
                  valorEscriturarInventario ==
                  ValorEscriturarInventario.ValorCustoAtualProdutoOuUltimoRegistroHistorico ?
                    RetornarPrecoCustoAnteriorADataMovimentacao(
                      historicosPrecoCusto,
                      item.DataHora,
                      produtoServico.Preco.Id) :
                    valorEscriturarInventario ==
                    ValorEscriturarInventario.ValorMedioCompras
                      ? produtoServico.To<ProdutoEmpresa>().ValorCustoMedio
                      : produtoServico.To<ProdutoEmpresa>().PrecoUltimaCompra
                let venda = item.TotalLiquido
                let custo = precoEntrada * item.Quantidade
                let valorLucro = venda - custo
                select new LucroProdutoVendidoDemonstrativoResultadoDto
                {
                  // Kept per item so the rows can be grouped by month afterwards.
                  DataHora = item.DataHora,
                  CustoTotal = custo,
                  VendaTotal = venda,
                  ValorLucro = valorLucro
                });
            }
          }

          // Grouping uses only the month number, so the same month in different years falls into a
          // single row.
          var agrupamentos = resultado
            .GroupBy(g => new { g.DataHora.Month })
            .Select(arg => new LucroProdutoVendidoDemonstrativoResultadoDto
            {
              Mes = HelperDateTime.ObterDescricaoMes(arg.Key.Month),
              CustoTotal = arg.Sum(x => x.CustoTotal),
              VendaTotal = arg.Sum(x => x.VendaTotal),
              ValorLucro = arg.Sum(x => x.ValorLucro)
            }).ToListEmptyWhenNull();

          // Returns are queried once for the whole range, not per period or in batches. They are
          // restricted to NotaFiscalEletronicaEntrada or NotaFiscalCompra documents with the
          // Devolucao nature.
          ISpecification<Movimentacao> specificationDevolucao = MovimentacaoSpecification.PorNaturezaOperacao(
            MovimentacaoSpecification.And(
              MovimentacaoSpecification.PorData(
                MovimentacaoSpecification.PorSituacaoConcluido(
                  EntityEmpresaSpecification<Movimentacao>
                    .AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                new Emissao(),
                dataInicial,
                dataFinal),
              MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                MovimentacaoSpecification.PorTipo<NotaFiscalCompra>())),
            NaturezaOperacao.Devolucao);

          IEnumerable<Movimentacao> documentosDevolucao =
            _movimentacaoRepositoryRead.FindSemXmlHistoricos(specificationDevolucao);

          // The products for returned items are looked up in the dictionary filled during the
          // sales pass, and no products are added to it here.
          var resultadoDevolucao = new List<LucroProdutoVendidoDemonstrativoResultadoDto>();
          foreach (Movimentacao documentoDevolucao in documentosDevolucao)
          {
            // Returns only skip cancelled items and unresolved products, with no
            // MovimentaFinanceiro check, and the value used is the item's TotalLiquido.
            resultadoDevolucao.AddRange(
              from item in documentoDevolucao.Itens.OfType<IItemDocumentoAuxiliar>()
              let produtoServico = ObterProdutoServico(produtosServicos, item.ProdutoServicoEmpresaReferencia)
              where produtoServico != null && !item.Cancelado
              let devolucao = item.TotalLiquido
              select new LucroProdutoVendidoDemonstrativoResultadoDto
              {
                DataHora = item.DataHora,
                Devolucao = devolucao
              });
          }

          // Grouped by month number in the same way as sales, so the descriptions can be matched
          // by string below.
          var devolucoesAgrupadas = resultadoDevolucao
            .GroupBy(g => new { g.DataHora.Month })
            .Select(arg => new LucroProdutoVendidoDemonstrativoResultadoDto
            {
              Mes = HelperDateTime.ObterDescricaoMes(arg.Key.Month),
              Devolucao = arg.Sum(x => x.Devolucao)
            }).ToListEmptyWhenNull();

          // Only months that already have sales receive a return value, so a month with returns
          // but no sales produces no row.
          foreach (LucroProdutoVendidoDemonstrativoResultadoDto agrupamento in agrupamentos)
          {
            // A month with no matching return group gets zero instead of null.
            agrupamento.Devolucao =
              devolucoesAgrupadas.FirstOrDefault(x => x.Mes.Equals(agrupamento.Mes))?.Devolucao ?? decimal.Zero;
          }

          // This list becomes the result of the task awaited above.
          return agrupamentos;
        });

      return teste;
    }
  }
}
