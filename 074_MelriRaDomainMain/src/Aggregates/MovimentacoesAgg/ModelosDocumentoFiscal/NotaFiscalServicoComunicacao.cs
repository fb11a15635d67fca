/*
 * Model for code NotaFiscalServicoComunicacao with model string "21"; it is not among the models
 * ObterPorChaveAcesso recognises.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalServicoComunicacao : ModeloDocumentoFiscal
    {
        public NotaFiscalServicoComunicacao() : base(ModelosDocumentoFiscal.NotaFiscalServicoComunicacao
            , "Nota Fiscal de Serviço de Comunicação"
            , "21")
        {
        }
    }
}
