/*
 * Converts Movimentacao records into conversion objects by dispatching on their origin to a
 * per-type projection. Any failure, including an origin with no case, is logged and becomes null,
 * and the list methods drop those nulls, so one bad record is skipped and the rest of the batch
 * still converts.
 */
using System;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.TiposMovimentacoes;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes
{
    public static class MovimentacaoProjection
    {
        public static IEnumerable<MovimentacaoConversao> ProjectListSemReferenciaModelAsConversao(
            this IEnumerable<Movimentacao> movimentacoes)
            => movimentacoes.Select(ProjectModelAsConversao)
                .Where(m => m.IsNotNull())
                .ToList();

        /// <summary>
        /// Only movements with at least one entry in Referenciadas are projected; the rest are
        /// filtered out before any conversion work.
        /// </summary>
        public static IEnumerable<MovimentacaoConversao> ProjectListComReferenciaModelAsConversao(
            this IEnumerable<Movimentacao> movimentacoes)
            => movimentacoes.Where(m => m.Referenciadas.Any())
                .Select(ProjectModelAsConversao)
                .Where(m => m.IsNotNull())
                .ToList();

        public static MovimentacaoConversao ProjectModelAsConversao(Movimentacao movimentacao)
        {
            try
            {
                switch (movimentacao.Origem)
                {
                    case OrigemMovimentacao.Venda:
                        return NotaFiscalVendaProjection.CriarNotaFiscalVenda(movimentacao);

                    case OrigemMovimentacao.NotaFiscalCompra:
                        return NotaFiscalCompraProjection.CriarNotaFiscalCompra(movimentacao);

                    case OrigemMovimentacao.NotaCompra:
                        return NotaCompraProjection.CriarNotaCompra(movimentacao);

                    case OrigemMovimentacao.NotaFiscalConsumidorEletronica:
                        return NotaFiscalConsumidorEletronicaProjection.CriarNotaFiscalConsumidorEletronica(movimentacao);
                }

                // Reached for an origin not listed above; the exception lands in the catch below,
                // so such movements are logged and skipped like any other failure.
                throw new ArgumentOutOfRangeException();
            }
            catch (Exception e)
            {
                // Logs the message with the source movement attached, then returns null, which
                // both list methods filter out.
                ErrorInfo.AdicionarLog(nameof(Movimentacao), e.Message, movimentacao);
                return null;
            }
        }
    }
}
