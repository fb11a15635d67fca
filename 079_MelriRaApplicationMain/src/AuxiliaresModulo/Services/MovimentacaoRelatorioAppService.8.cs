/*
 * Builds read-only movement reports for the user's company: totals per NCM code, a product
 * ranking, daily totals per fiscal printer serial and a list of invoices with an ICMS breakdown.
 * Each method composes nested specifications from MovimentacaoSpecification around a company
 * filter, runs them through the read repository, then projects or groups the results into DTOs.
 * The methods share only the read repository and the company id taken from the user identity, and
 * need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using CupomFiscal = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscal;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        public IEnumerable<TotalizacaoPorNcmDto> ObterTotalizacaoPorNcm(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal,
            int codigoTipoFiltroData, IUsuarioIdentity usuarioIdentity)
        {
            // The resolved filter type is passed with the date range into PorData, which decides
            // which movement date the range is checked against.
            var tipoFiltro = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<Movimentacao> tipoPesquisa = null;

            // Codes other than Saida or Entrada match neither case, so tipoPesquisa is still null
            // when it reaches And.
            switch (tipoMovimento.Codigo)
            {
                case (int)TiposMovimento.Saida:
                    // Each OrPorTipo wraps the one inside it, starting from PorTipo<CupomFiscal>,
                    // so the finished specification accepts any of the six output document types.
                    tipoPesquisa = MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                        MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                    MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                        MovimentacaoSpecification.PorTipo<CupomFiscal>())))));
                    break;
                case (int)TiposMovimento.Entrada:
                    // Entries accept either purchase notes or incoming electronic invoices.
                    tipoPesquisa = MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                                        MovimentacaoSpecification.PorTipo<NotaFiscalCompra>());
                    break;
            }

            // Read inside out: active movements of the company, then concluded status, then the
            // date window, then an And with the document-type filter, with the outermost filter
            // applied last to the whole combination.
            var specificationFinal = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(MovimentacaoSpecification.And(MovimentacaoSpecification.PorData(MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                tipoFiltro, dataInicial, dataFinal), tipoPesquisa));

            // Only items implementing IItemDocumentoFiscal that are not cancelled are kept; other
            // item types are dropped silently.
            var itensFiltrados = _movimentacaoRepositoryRead.Find(specificationFinal).SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado));
            var relatorio = itensFiltrados.Select(item =>
            {
                var ncm = item.NCMNBS.Codigo;
                // The description is part of the grouping key, so one NCM code stored with two
                // different descriptions produces two report rows.
                var descricaoCfop = item.NCMNBS.Descricao;
                var quantidade = item.Quantidade;
                var desconto = item.TotalDesconto;
                var outrasDespesas = item.TotalOutrasDespesas;
                var total = item.Total;
                // Tax values fall back to 0 when the item is not a product item or its tax does
                // not implement the expected interface; a service item, for example, contributes 0
                // to ICMS, ICMS-ST and IPI.
                var totalIcms = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? 0;
                var totalIcmsSt = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0;
                var totalIpi = item.To<IItemDocumentoAuxiliarProduto>()?.IPI.To<IIPITributado>()?.Valor ?? 0;
                // PIS and COFINS count only when their object implements IValor, otherwise they
                // add 0.
                var totalPis = item.PIS.To<IValor>()?.Valor ?? 0;
                var totalCofins = item.COFINS.To<IValor>()?.Valor ?? 0;

                return new { ncm, descricaoCfop, quantidade, desconto, outrasDespesas, total, totalIcms, totalIcmsSt, totalIpi, totalPis, totalCofins };
            }).GroupBy(g => new { g.ncm, g.descricaoCfop })
            .Select(arg => new TotalizacaoPorNcmDto()
            {
                Ncm = arg.Key.ncm,
                Descricao = arg.Key.descricaoCfop,
                Quantidade = arg.Sum(x => x.quantidade),
                Desconto = arg.Sum(x => x.desconto),
                OutrasDespesas = arg.Sum(x => x.outrasDespesas),
                Total = arg.Sum(x => x.total),
                TotalIcms = arg.Sum(x => x.totalIcms),
                TotalIcmsSt = arg.Sum(x => x.totalIcmsSt),
                TotalIpi = arg.Sum(x => x.totalIpi),
                TotalPis = arg.Sum(x => x.totalPis),
                TotalCofins = arg.Sum(x => x.totalCofins)

            });

            // ToList forces the deferred query to run once here, so the caller receives a finished
            // list.
            return relatorio.ToList();
        }

        public IEnumerable<RankingMovimentacaoPorProdutoDto> ObterRankingMovimentacoesPorProdutos(TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao, IUsuarioIdentity usuarioIdentity)
        {
            // The ranking is computed entirely by the repository; this method only forwards its
            // arguments.
            return _movimentacaoRepositoryRead.ObterRankingMovimentacoesPorProdutos(tipoMovimentacao, dataInicial, dataFinal, codigoSituacao, usuarioIdentity);
        }

        public IEnumerable<TotalizacaoPorEcfDto> ObterTotalizacaoPorEcf(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Only concluded CupomFiscal movements of the company in the emission-date range are
            // read, and they are grouped by printer serial and movement date; two coupons from the
            // same printer on the same day with TotalR 10 and 15 yield one row of 25.
            var retorno = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorDataEmissao(
                        MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorTipo<CupomFiscal>(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa))), dataInicial,
                        dataFinal)).OfType<CupomFiscal>().GroupBy(x => new
                        {
                            x.NumeroFabricacao,
                            x.DataMovimento
                        }).Select(
                    x => new TotalizacaoPorEcfDto()
                    {
                        NumeroFabricacao = x.Key.NumeroFabricacao,
                        DataMovimento = x.Key.DataMovimento,
                        Valor = x.Sum(y => y.TotalR)
                    });

            return retorno.ToListEmptyWhenNull();
        }

        public IEnumerable<RelacaoDeNotasFiscaisDto> ObterRelacaoDeNotasFiscais(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, TipoMovimentacao tipoMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // Unlike the NCM report, the company filter here is PorEmpresa rather than
            // AtivoPorEmpresa.
            var tipoFiltro = TiposFiltroData.ObterPorCodigo(codigoTipoFiltro);

            var specification = EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa);

            // Entrada accepts purchase notes or incoming electronic invoices; any other value
            // accepts only outgoing electronic invoices, so consumer notes and coupons never
            // appear.
            specification = tipoMovimentacao == TipoMovimentacao.Entrada
                                ? MovimentacaoSpecification.OrPorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(specification))
                                : MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaSaida>(specification);

            // The end date goes through ToFinalDia before filtering, which the NCM report does not
            // do.
            specification = MovimentacaoSpecification.PorData(MovimentacaoSpecification.PorSituacaoConcluido(specification), tipoFiltro,
                    dataInicial, dataFinal.ToFinalDia());

            return _movimentacaoRepositoryRead.Find(specification).OfType<NotaFiscal>().Select(movimentacao =>
            {
                // Isento sums the totals of product items whose ICMS percentage implements
                // IPercentualNaoTributado.
                var icmsIsentosESemSt = movimentacao.Itens.OfType<IItemDocumentoFiscalProduto>()
                                                          .Where(i => i.Percentual.Is<IPercentualNaoTributado>())
                                                          .Sum(i => i.Total);

                // The remainder after the ICMS base and exempt items counts as Outros; total 1000,
                // base 700, exempt 200 gives 100, while base 900 gives -100, which the assignment
                // below turns into 0.
                var icmsOutros = movimentacao.Total - movimentacao.TotalBaseCalculoIcms - icmsIsentosESemSt;

                return new RelacaoDeNotasFiscaisDto
                {
                    Numero = movimentacao.Numero,
                    NomePessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    DataHoraMovimento = movimentacao.DataHoraEntradaSaida,
                    ValorContabil = movimentacao.Total,
                    ValorBaseIcms = movimentacao.TotalBaseCalculoIcms,
                    Icms = movimentacao.TotalIcms,
                    Isento = icmsIsentosESemSt,
                    Outros = icmsOutros > 0 ? icmsOutros : 0
                };

            }).ToListEmptyWhenNull();
        }
    }
}
