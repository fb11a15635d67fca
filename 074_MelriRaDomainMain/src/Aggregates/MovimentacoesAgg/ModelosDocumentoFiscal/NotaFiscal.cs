/*
 * Model for code NotaFiscal with model string "01"; ObterPorChaveAcesso returns it for any
 * unrecognised key.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscal : ModeloDocumentoFiscal
    {
        public NotaFiscal() : base(ModelosDocumentoFiscal.NotaFiscal
            , "Nota Fiscal"
            , "01")
        {
        }
    }
}
