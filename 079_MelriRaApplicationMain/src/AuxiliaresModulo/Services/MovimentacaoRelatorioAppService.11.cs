/*
 * Builds an ICMS tax assessment for a date range from the user's company movements that are
 * concluded and active. Output documents (consumer, service, electronic output and manual notes,
 * plus both coupon types) are filtered by issue date, while purchase notes are filtered by
 * entry/exit date and electronic entry notes by issue date. Non-cancelled items of each side can
 * be narrowed to one fiscal operation, then grouped by movement number and CFOP and summed. The
 * result is mapped to DTO rows ordered by number. The grouping and summing are deferred LINQ, so
 * they run each time the returned Entradas or Saidas are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.AuxiliaresModulo.Parameters;
using MelriRa.Application.Main.AuxiliaresModulo.Validations;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.Graficas;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {

        /// <summary>
        /// Returns entries and outputs as two separate row sets built the same way. A null or empty
        /// operacaoFiscalReferencia leaves the fiscal operation unfiltered.
        /// </summary>
        public ApuracaoIcmsDto ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Base filter shared by both queries: concluded status, scoped to the active records
            // of usuarioIdentity.IdEmpresa.
            var autenticada         = MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            // Output side: issue date in range AND the movement is any one of the six chained
            // document types.
            var specificationDocumento = MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao(autenticada, dataInicial, dataFinal)
                    , MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                    MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                        MovimentacaoSpecification.PorTipo<CupomFiscal>())))))); 

            // Entry side uses a different date per type: the entry/exit date-time for purchase
            // notes and the emission date-time for electronic entry notes.
            var specificationEntrada = MovimentacaoSpecification.And(autenticada, MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                                                                                                               MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataHoraEmissao(dataInicial, dataFinal))));

            // OfType drops any matched movement that is not a DocumentoFiscal, since only those
            // expose Itens.
            var documentos = _movimentacaoRepositoryRead.Find(specificationDocumento).OfType<DocumentoFiscal>();

            // Flattens the entry notes into their item lines, skipping cancelled items. The
            // declared IEnumerable type makes the later steps run in memory.
            IEnumerable<IItemDocumentoFiscal> entradas = _movimentacaoRepositoryRead.Find(specificationEntrada).OfType<DocumentoFiscal>().Where(m => m.Tipo == Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaEntrada || m.Tipo == Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCompra)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado));

            if (!string.IsNullOrEmpty(operacaoFiscalReferencia))
            {
                // The reference is parsed again inside the lambda for every item, and an item is
                // kept only when its operation Id equals the parsed value.
                entradas = entradas.Where(x => x.OperacaoFiscal.Id.Equals(HelperObjectId.TryParseReferencia(operacaoFiscalReferencia)));
            }

            // One row per movement number and CFOP code. For example, a note numbered 10 with two
            // items under CFOP 5102 and one under 5405 yields two rows. ValorContabil sums every
            // item, but the ICMS columns count only product items. An item whose Percentual is not
            // tributado adds 0 to the base and the tax through ?? 0, and adds its TotalLiquido to
            // the isento or outros column only when its Percentual matches that kind.
            var resultEntradas = entradas.GroupBy(g => new { Numero = g.ObterMovimentacao().Numero, Codigo = g.OperacaoFiscal.Cfop.Codigo})
                .Select(s => new
                {
                    s.Key.Numero,
                    s.Key.Codigo,
                    ValorContabil = s.Sum(i => i.TotalLiquido),
                    ValorBaseIcms = s.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? 0),
                    ValorIcms = s.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.Valor ?? 0),
                    ValorIsento = s.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.TotalLiquido),
                    ValorOutros = s.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()).Sum(i => i.TotalLiquido)
                });

            // Output items come from the document query, excluding the two entry types and
            // cancelled items.
            IEnumerable<IItemDocumentoFiscal> saidas = documentos.Where(m => m.Tipo != Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaEntrada &&
                                                                             m.Tipo != Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCompra)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado));

            if (!string.IsNullOrEmpty(operacaoFiscalReferencia))
            {
                // Same per-item operation filter as on the entry side.
                saidas = saidas.Where(x => x.OperacaoFiscal.Id.Equals(HelperObjectId.TryParseReferencia(operacaoFiscalReferencia)));
            }

            // Aggregation identical to the entry side, so a change to one column rule must be made
            // in both places to keep the sides comparable.
            var resultSaidas = saidas.GroupBy(g => new { Numero = g.ObterMovimentacao().Numero, Codigo = g.OperacaoFiscal.Cfop.Codigo })
                .Select(s => new
                {
                    s.Key.Numero,
                    s.Key.Codigo,
                    ValorContabil = s.Sum(i => i.TotalLiquido),
                    ValorBaseIcms = s.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? 0),
                    ValorIcms = s.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.Valor ?? 0),
                    ValorIsento = s.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.TotalLiquido),
                    ValorOutros = s.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()).Sum(i => i.TotalLiquido)
                });

            // Projects the anonymous aggregates into DTO rows, and the CFOP code becomes Cfop.
            var entradasDto =resultEntradas.Select(s => new ApuracaoIcmsItemDto
            {
                Numero = s.Numero,
                Cfop = s.Codigo,
                ValorContabil = s.ValorContabil,
                ValorBaseIcms = s.ValorBaseIcms,
                ValorIcms = s.ValorIcms,
                ValorIsento = s.ValorIsento,
                ValorOutros = s.ValorOutros
            });

            var saidasDto = resultSaidas.Select(s => new ApuracaoIcmsItemDto
            {
                Numero = s.Numero,
                Cfop = s.Codigo,
                ValorContabil = s.ValorContabil,
                ValorBaseIcms = s.ValorBaseIcms,
                ValorIcms = s.ValorIcms,
                ValorIsento = s.ValorIsento,
                ValorOutros = s.ValorOutros
            });

            // OrderBy is stable in memory, so rows sharing a number keep their grouping order
            // across CFOPs.
            return new ApuracaoIcmsDto
            {
                Entradas = entradasDto.OrderBy(x => x.Numero),
                Saidas = saidasDto.OrderBy(x => x.Numero)
            };
        }
    }
}
