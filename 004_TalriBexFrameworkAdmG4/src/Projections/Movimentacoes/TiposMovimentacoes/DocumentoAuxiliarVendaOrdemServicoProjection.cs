using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    /// <summary>
    ///     Disponibiliza métodos de extensão responsaveis por converter o objeto do G4 para o modelo de conversão de DAV-OS.
    /// </summary>
    public static class DocumentoAuxiliarVendaOrdemServicoProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Projeta o documento auxiliar do G4 em um documento auxiliar de venda de ordem de serviço para conversão.
        /// </summary>
        /// <param name="movimentacao">Movimentação.</param>
        /// <returns>Retorna o documento auxiliar de venda de ordem de serviço convertido.</returns>
        public static DocumentoAuxiliarVendaOrdemServicoConversao CriarDavOs(this Movimentacao movimentacao)
        {
            var documentoAuxiliarVenda = new DocumentoAuxiliarVendaOrdemServicoConversao();
            // A missing order-service block makes the steps below throw, so the movement is logged
            // and skipped.
            var informacaoOrdemServico = movimentacao.InformacaoOrdemServico;

            // The base projections run in this order before the order-service fields are set.
            documentoAuxiliarVenda.ProjetarMovimentacao(movimentacao);
            documentoAuxiliarVenda.ProjetarDocumentoAuxiliar(movimentacao);
            documentoAuxiliarVenda.ProjetarDocumentoAuxiliarPrevisao(movimentacao);
            documentoAuxiliarVenda.ProjetarDocumentoAuxiliarVendaBase(movimentacao);

            documentoAuxiliarVenda.SetarDocumentoAuxiliarVendaOrdemServico(informacaoOrdemServico.DataHoraRecebimento,
                informacaoOrdemServico.LocalAtendimento.GetNameEnum());

            // An unset warranty end date (DateTime.MinValue) is replaced by the receipt date and
            // time, so the object never carries the minimum date.
            documentoAuxiliarVenda.AdicionarObjeto(
                informacaoOrdemServico.DataFinalGarantia > DateTime.MinValue
                    ? informacaoOrdemServico.DataFinalGarantia
                    : informacaoOrdemServico.DataHoraRecebimento,
                informacaoOrdemServico.Defeito, informacaoOrdemServico.Diagnostico,
                informacaoOrdemServico.CodigoObjeto);

            return documentoAuxiliarVenda;
        }

        #endregion
    }
}
