/*
 * Turns service-layer Movimentacao objects into MovimentacaoConversao models by choosing a
 * type-specific projection from Origem. One list method projects every movement. The other first
 * keeps only movements with at least one acceptable reference, and its checks look up saved
 * movements in InformacaoPropriedade.Movimentacoes by id. When a projection throws, the error is
 * logged through ErrorInfo and the result is null. Both list methods drop those nulls, so one bad
 * movement does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class MovimentacaoProjection
    {
        /// <summary>
        /// Returns null when the id is missing, because TryGetValue then leaves the out value at
        /// its default.
        /// </summary>
        private static MovimentacaoDb? ObterMovimentacaoSalva(int idMovimentacao)
        {
            InformacaoPropriedade.Movimentacoes.TryGetValue(idMovimentacao, out var movimentacao);
            return movimentacao;
        }

        public static IEnumerable<MovimentacaoConversao> ProjectListSemReferenciaModelAsConversao(this IEnumerable<TalriBex.ServiceG5.Objects.Movimentacoes.Movimentacao> movimentacoes)
        {
            // ToList runs the projection right away, so errors are logged during this call and not
            // when the caller enumerates.
            return movimentacoes
                .Select(ProjectModelAsConversao)
                .Where(m => m.IsNotNull())
                .ToList();
        }

        public static IEnumerable<MovimentacaoConversao> ProjectListComReferenciaModelAsConversao(this IEnumerable<TalriBex.ServiceG5.Objects.Movimentacoes.Movimentacao> movimentacoes)
        {
            // A movement is kept when any of its references passes one of the checks below, which
            // are tried in order for each reference.
            return movimentacoes
                .Where(m => m.MovimentacoesReferenciadas.Any(mr =>
                {
                    // If the referenced movement was saved before, the reference is checked
                    // against the saved identifier, type and access key. That result is final for
                    // this reference, even when it is false.
                    if (mr.MovimentacaoDocumentoReferenciado is not null)
                    {
                        var movimentacaoSalva = ObterMovimentacaoSalva(mr.MovimentacaoDocumentoReferenciado.MovimentacaoId);
                        if(movimentacaoSalva is not null)
                        {
                            return mr.ValidarMovimentacaoReferenciada(movimentacaoSalva.Identificador, movimentacaoSalva.TipoMovimentacao, movimentacaoSalva.ChaveAcesso);
                        }
                    }

                    // Reached when there is no referenced document or it was not saved. A CPF in
                    // MovimentacaoNfp accepts the reference outright.
                    if (mr.MovimentacaoNfp?.Cpf is not null)
                    {
                        return true;
                    }

                    // An electronic invoice reference passes only with a non-empty access key. For
                    // example, NotaFicalEletronica with an empty ChaveDeAcesso is rejected.
                    return mr.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.NotaFicalEletronica && !string.IsNullOrEmpty(mr.ChaveDeAcesso);
                }))
                .Select(ProjectModelAsConversao)
                .Where(m => m.IsNotNull())
                .ToList();
        }

        public static MovimentacaoConversao? ProjectModelAsConversao(Movimentacao movimentacao)
        {
            try
            {
                // Both CupomFiscalEletronico and CupomFiscalEletronicoSat use the same projection.
                // NotaFiscal splits on TipoMovimento: Compra goes to the purchase projection and
                // anything else to sales. Any origin not listed falls back to CriarCupomFiscal.
                return movimentacao.Origem switch
                {
                    OrigemMovimentacao.Dav => DocumentoAuxiliarVendaProjection.CriarDav(movimentacao),
                    OrigemMovimentacao.DavOr => DocumentoAuxiliarVendaOrdemServicoProjection.CriarDavOs(movimentacao),
                    OrigemMovimentacao.PedidoCompra => PedidoCompraProjection.CriarPedidoCompra(movimentacao),
                    OrigemMovimentacao.NotaFiscalCompra => NotaCompraProjection.CriarNotaCompra(movimentacao),
                    OrigemMovimentacao.OrdemProducao => PreVendaProjection.CriarPreVenda(movimentacao),
                    OrigemMovimentacao.NotaFiscalServico => NotaFiscalServicoProjection.CriarNotaFiscalServico(movimentacao),
                    OrigemMovimentacao.NotaFiscalManual => NotaFiscalManualProjection.CriaNotaFiscalManual(movimentacao),
                    OrigemMovimentacao.Nfce => NotaFiscalConsumidorEletronicaProjection.CriarNotaFiscalConsumidorEletronica(movimentacao),
                    OrigemMovimentacao.CupomFiscalEletronico => CupomFiscalEletronicoProjection.CriarCupomFiscalEletronico(movimentacao),
                    OrigemMovimentacao.CupomFiscalEletronicoSat => CupomFiscalEletronicoProjection.CriarCupomFiscalEletronico(movimentacao),
                    OrigemMovimentacao.NotaFiscal => movimentacao.MovimentacaoDocumentoFiscal.TipoMovimento == TipoMovimento.Compra ? NotaFiscalCompraProjection.CriarNotaFiscalCompra(movimentacao) : NotaFiscalVendaProjection.CriarNotaFiscalVenda(movimentacao),
                    _ => CupomFiscalProjection.CriarCupomFiscal(movimentacao),
                };
            } catch (Exception e)
            {

                // Only the message and the movement are logged, and the exception is not rethrown.
                ErrorInfo.AdicionarLog(nameof(Movimentacao), e.Message, movimentacao);
                return null;
            }
        }
    }
}
