using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes
{
    /// <summary>
    ///     Disponibiliza métodos de extensão responsaveis por converter o objeto do G4 para o modelo de conversão de movimentações.
    /// </summary>
    public static class MovimentacaoProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Projeta a lista de movimentação do G4 para o modelo de conversão.
        /// </summary>
        /// <param name="movimentacoes">Movimentações.</param>
        /// <returns>Retorna movimentaçoes projetadas.</returns>
        public static IEnumerable<MovimentacaoConversao> ProjectListSemReferenciaModelAsConversao(
            this IEnumerable<Movimentacao> movimentacoes)
        {
            // Failed conversions come back as null and are filtered out here, so the result may be
            // shorter than the input.
            return movimentacoes.Select(ProjectModelAsConversao).Where(m => m.IsNotNull()).ToList();
        }

        /// <summary>
        ///     Projeta a lista de movimentação do G4 para o modelo de conversão que contenha as referencias.
        /// </summary>
        /// <param name="movimentacoes">Movimentações.</param>
        /// <returns>Retorna movimentaçoes projetadas.</returns>
        public static IEnumerable<MovimentacaoConversao> ProjectListComReferenciaModelAsConversao(
            this IEnumerable<Movimentacao> movimentacoes)
        {
            // Only movements with at least one referenced document are projected; Referenciadas
            // must not be null or Any throws outside the per-item catch.
            return movimentacoes.Where(m => m.Referenciadas.Any()).Select(ProjectModelAsConversao).Where(
                m => m.IsNotNull()).ToList();
        }

        /// <summary>
        ///     Projeta a movimentação do G4 para modelo de conversão.
        /// </summary>
        /// <param name="movimentacao">Movimentação.</param>
        /// <returns>Retorna modelo da movimentação de conversão</returns>
        public static MovimentacaoConversao ProjectModelAsConversao(Movimentacao movimentacao)
        {
            try
            {
                // Each origin maps to its own projection; an origin not listed falls to the fiscal
                // receipt projection.
                switch (movimentacao.Origem)
                {
                    case OrigemMovimentacao.DAV:
                        return DocumentoAuxiliarVendaProjection.CriarDav(movimentacao);

                    case OrigemMovimentacao.OrdemServico:
                        return DocumentoAuxiliarVendaOrdemServicoProjection.CriarDavOs(movimentacao);

                    case OrigemMovimentacao.PedidoCompra:
                        return PedidoCompraProjection.CriarPedidoCompra(movimentacao);

                    case OrigemMovimentacao.NotaCompra:
                        return NotaCompraProjection.CriarNotaCompra(movimentacao);

                    case OrigemMovimentacao.PreVenda:
                        return PreVendaProjection.CriarPreVenda(movimentacao);

                    case OrigemMovimentacao.NotaServico:
                        return NotaFiscalServicoProjection.CriarNotaFiscalServico(movimentacao);

                    case OrigemMovimentacao.NotaManual:
                        return NotaFiscalManualProjection.CriaNotaFiscalManual(movimentacao);

                    case OrigemMovimentacao.NotaConsumidorEletronica:
                        return
                            NotaFiscalConsumidorEletronicaProjection.CriarNotaFiscalConsumidorEletronica(movimentacao);

                    case OrigemMovimentacao.NotaCompraEletronica:
                        return NotaFiscalCompraProjection.CriarNotaFiscalCompra(movimentacao);

                    case OrigemMovimentacao.NotaEletronica:
                        return NotaFiscalVendaProjection.CriarNotaFiscalVenda(movimentacao);

                    default:
                        return CupomFiscalProjection.CriarCupomFiscal(movimentacao);
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged with the source movement and swallowed, so one bad
                // record does not stop the list.
                ErrorInfo.AdicionarLog("Movimentacao", e.Message, movimentacao);

                // Callers rely on null to mean a skipped movement and filter it out.
                return null;
            }
        }

        #endregion
    }
}
