/*
 * Builds a NotaFiscalServicoConversao from a Movimentacao. It first assigns the fiscal document's
 * Modelo on the source movement, then runs the base, auxiliary and fiscal document projections. It
 * finishes by setting the access key and a date on the result.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalServicoProjection
    {
        public static NotaFiscalServicoConversao CriarNotaFiscalServico(this Movimentacao movimentacao)
        {
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            // Runs before any projection, so Modelo is already assigned when they execute. The
            // assignment changes the caller's movement.
            ValidarModelo(documentoFiscal);

            var notaFiscalServicoConversao = new NotaFiscalServicoConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalServicoConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalServicoConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalServicoConversao, movimentacao);  
            // The date is DataHoraSaidaEntrada when present; when it is null, DataHoraEmissao is
            // used instead.
            notaFiscalServicoConversao.SetarNotaFiscalServico(documentoFiscal.ChaveAcesso, documentoFiscal.DataHoraSaidaEntrada ?? movimentacao.DataHoraEmissao);

            return notaFiscalServicoConversao;
        }

        private static void ValidarModelo(MovimentacaoDocumentoFiscal documentoFiscal)
        {
            documentoFiscal.Modelo = "98";
        }
    }
}
