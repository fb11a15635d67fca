using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalServicoProjection
    {
        public static NotaFiscalServicoConversao CriarNotaFiscalServico(this Movimentacao movimentacao)
        {
            var notaFiscalServicoConversao = new NotaFiscalServicoConversao();
            notaFiscalServicoConversao.ProjetarMovimentacao(movimentacao);
            notaFiscalServicoConversao.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalServicoConversao.ProjetarDocumentoFiscal(movimentacao);
            // The date is DataHoraSaidaEntrada when it has a value, otherwise DataHoraEmissao. A
            // null exit/entry time therefore falls back to the issue time.
            notaFiscalServicoConversao.SetarNotaFiscalServico(movimentacao.ChaveAcesso,
                movimentacao.DataHoraSaidaEntrada ?? movimentacao.DataHoraEmissao);
            return notaFiscalServicoConversao;
        }
    }
}
