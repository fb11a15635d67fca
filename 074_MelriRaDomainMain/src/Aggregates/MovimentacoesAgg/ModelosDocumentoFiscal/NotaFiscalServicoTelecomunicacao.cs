/*
 * Model for code NotaFiscalServicoTelecomunicacao with model string "22"; ObterPorChaveAcesso
 * never returns it, since "22" has no case there.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalServicoTelecomunicacao : ModeloDocumentoFiscal
    {
        public NotaFiscalServicoTelecomunicacao() : base(ModelosDocumentoFiscal.NotaFiscalServicoTelecomunicacao
            , "Nota Fiscal de Serviço de Telecomunicação"
            , "22")
        {
        }
    }
}
