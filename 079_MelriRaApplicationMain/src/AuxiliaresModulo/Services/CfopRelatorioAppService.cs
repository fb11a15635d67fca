/*
 * Builds CFOP reports from concluded fiscal movements and lists the registered fiscal operations.
 * Each report method builds a specification by nesting calls, so each call wraps the one inside
 * it. It passes that specification to the movement repository, expands the matching movements into
 * their non-cancelled fiscal items, and groups and sums those items. It then materialises the
 * result as a list. The class keeps no state beyond the two injected repositories, so its methods
 * can be called in any order.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Report service whose only state is the two read repositories set in the constructor.
    /// </summary>
    public class CfopRelatorioAppService : ICfopRelatorioAppService
    {
        /// <summary>
        /// Queried by both report methods with a composed specification.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Read only by ObterListaCadastroCfop.
        /// </summary>
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        /// <summary>
        /// Stores the repositories as given, with no null checks.
        /// </summary>
        public CfopRelatorioAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        /// <summary>
        /// Lists the items of one fiscal operation, with one row for each distinct product, price,
        /// tax code, ICMS rate and company.
        /// </summary>
        public IEnumerable<ItemMovimentadoPorCfopDto> ObterItensMovimentadosPorCfop(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string operacaoFiscalReferencia)
        {
            // When consolidado is true, the base specification takes active movements of every
            // company; otherwise it takes only those of the user's company. The outer layers then
            // keep concluded DocumentoFiscal movements whose emission date falls between
            // dataInicial and dataFinal.
            ISpecification<Movimentacao> movimentacaoSpecification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(MovimentacaoSpecification.PorDataEmissao
            (
                MovimentacaoSpecification.PorTipo<DocumentoFiscal>
                (
                    MovimentacaoSpecification.PorSituacaoConcluido
                    (
                        consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                    )
                ), dataInicial, dataFinal)
            );

            // operacaoFiscalReferencia is parsed inside the item filter, so an unparsable string
            // throws only when the query runs and reaches an item. The tax values use ?., so a
            // cast that yields null leaves that value null. Items match the grouping key only when
            // every key field is equal. For example, two items of one product at price 10 with
            // quantities 2 and 3 give one row with quantity 5. A third item at price 11 gives a
            // separate row. ToList runs the query before returning.
            return _movimentacaoRepositoryRead.Find(movimentacaoSpecification)
                .SelectMany(a => a.Itens.OfType<IItemDocumentoFiscal>().Where(z => !z.Cancelado && z.OperacaoFiscal.Id.Equals(MongoDB.Bson.ObjectId.Parse(operacaoFiscalReferencia))))
                .Select(c => new
                {
                    c.ProdutoServico.CodigoInterno,
                    c.ProdutoServico.Descricao,
                    c.Quantidade,
                    Nome = c.Empresa.Nome,
                    CpfCnpjFormatado = c.Empresa.CpfCnpjFormatado,
                    ValorUnitario = c.PrecoUnitario,
                    Total = c.Total,
                    Codigo = c.To<IItemDocumentoAuxiliarProduto>().Percentual.SituacaoTributaria.Codigo,
                    PercentualIcms = c.To<IItemDocumentoAuxiliarProduto>().Percentual.To<IPercentualTributado>()?.PercentualIcms,
                    c.To<IItemDocumentoAuxiliarProduto>().Percentual.To<IPercentualTributado>()?.Valor,
                    ValorIpi = c.To<IItemDocumentoAuxiliarProduto>().IPI.To<IIPITributado>()?.Valor,
                    ValorIcmsSt = c.To<IItemDocumentoAuxiliarProduto>().Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt,
                    Desconto = c.TotalDesconto,
                    OutraDespesa = c.TotalOutrasDespesas
                })
                .GroupBy(g => new { g.CodigoInterno, g.Descricao, g.ValorUnitario, g.Codigo, g.PercentualIcms, g.Nome, g.CpfCnpjFormatado })
                .Select(arg => new
                {
                    arg.Key.CodigoInterno,
                    arg.Key.Descricao,
                    arg.Key.ValorUnitario,
                    arg.Key.Codigo,
                    arg.Key.Nome,
                    arg.Key.CpfCnpjFormatado,
                    arg.Key.PercentualIcms,
                    Quantidade = arg.Sum(x => x.Quantidade),
                    Total = arg.Sum(x => x.Total),
                    ValorIcms = arg.Sum(x => x.Valor),
                    ValorIpi = arg.Sum(x => x.ValorIpi),
                    ValorIcmsSt = arg.Sum(x => x.ValorIcmsSt),
                    Desconto = arg.Sum(x => x.Desconto),
                    OutraDespesa = arg.Sum(x => x.OutraDespesa)
                })
                .Select(z => new ItemMovimentadoPorCfopDto
                {
                    CodigoInterno = z.CodigoInterno,
                    Descricao = z.Descricao,
                    Quantidade = z.Quantidade,
                    Preco = z.ValorUnitario,
                    Total = z.Total,
                    CstCsosn = z.Codigo,
                    PercentualIcms = z.PercentualIcms ?? 0,
                    ValorIcms = z.ValorIcms ?? 0,
                    ValorIpi = z.ValorIpi ?? 0,
                    ValorIcmsSt = z.ValorIcmsSt ?? 0,
                    Desconto = z.Desconto,
                    OutraDespesa = z.OutraDespesa,
                    Empresa = z.Nome,
                    CnpjEmpresa = z.CpfCnpjFormatado
                }).ToList();
        }

        /// <summary>
        /// Totals non-cancelled fiscal items of the user's company by CFOP. The movement type and
        /// the date field used for the period depend on tipoMovimento.Codigo.
        /// </summary>
        public IEnumerable<TotalizacaoPorCfopDto> ObterTotalizacaoPorCfop(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The base filter is always restricted to the user's company and to concluded
            // movements, whatever the movement type.
            ISpecification<Movimentacao> movimentacaoSpecification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorSituacaoConcluido(
                    EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)));

            // Any code other than 1 or 2 leaves the base specification unchanged, so no date or
            // document-type restriction is applied.
            switch (tipoMovimento.Codigo)
            {
                // Code 1 selects outbound documents by emission date.
                case 1:
                    // The date-filtered base is combined with an OR chain of the six document
                    // types, starting from CupomFiscal at the innermost level.
                    movimentacaoSpecification = MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao
                    (
                        movimentacaoSpecification,
                        dataInicial, dataFinal
                    ),
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                        MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                            MovimentacaoSpecification.PorTipo<CupomFiscal>()))))));
                    break;
                // Code 2 selects inbound documents, with a different date field for each type.
                case 2:
                    // NotaFiscalCompra is matched on its entry/exit date and time, and
                    // NotaFiscalEletronicaEntrada on its emission date. Either branch qualifies,
                    // and the result is combined with the base filter.
                    movimentacaoSpecification = MovimentacaoSpecification.And(movimentacaoSpecification,
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                            MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal))
                        )
                    );
                    break;
            }

            // Each tax value falls back to 0 per item before grouping, so items without ICMS,
            // ICMS-ST, IPI, PIS or COFINS add nothing to the sums. Rows are grouped by CFOP code
            // together with its description, so one code with two descriptions yields two rows.
            // For example, items with net totals 100 and 50 under one CFOP give Total 150. Total
            // sums TotalLiquido rather than a gross value.
            return _movimentacaoRepositoryRead.Find(movimentacaoSpecification)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado))
                .Select(item =>
                new
                {
                    Cfop = item.OperacaoFiscal.Cfop.Codigo,
                    DescricaoCfop = item.OperacaoFiscal.Cfop.Descricao,
                    item.Quantidade,
                    Desconto = item.TotalDesconto,
                    OutrasDespesas = item.TotalOutrasDespesas,
                    item.TotalLiquido,
                    TotalIcms = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? 0,
                    TotalIcmsSt = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0,
                    TotalIpi = item.To<IItemDocumentoAuxiliarProduto>()?.IPI.To<IIPITributado>()?.Valor ?? 0,
                    TotalPis = item.PIS.To<IPISCOFINSTributado>()?.Valor ?? 0,
                    TotalCofins = item.COFINS.To<IPISCOFINSTributado>()?.Valor ?? 0
                })
                .GroupBy(g => new { g.Cfop, g.DescricaoCfop })
                .Select(arg => new TotalizacaoPorCfopDto
                {
                    Cfop = arg.Key.Cfop,
                    Descricao = arg.Key.DescricaoCfop,
                    Quantidade = arg.Sum(x => x.Quantidade),
                    Desconto = arg.Sum(x => x.Desconto),
                    OutrasDespesas = arg.Sum(x => x.OutrasDespesas),
                    Total = arg.Sum(x => x.TotalLiquido),
                    TotalIcms = arg.Sum(x => x.TotalIcms),
                    TotalIcmsSt = arg.Sum(x => x.TotalIcmsSt),
                    TotalIpi = arg.Sum(x => x.TotalIpi),
                    TotalPis = arg.Sum(x => x.TotalPis),
                    TotalCofins = arg.Sum(x => x.TotalCofins)
                }).ToList();
        }

        /// <summary>
        /// Returns every fiscal operation as DTOs, with no company or active filter.
        /// </summary>
        public IEnumerable<OperacaoFiscalDto> ObterListaCadastroCfop()
        {
            // Sorting by CFOP code happens before projection, so the DTO collection keeps that
            // order.
            return OperacaoFiscalProjection.ProjectedAsCollectionDto(_operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.All()).OrderBy(x => x.Cfop.Codigo));
        }
    }
}
