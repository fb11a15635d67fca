/*
 * Model for code NotaFiscalAvulsa; its model string "1B" is the only non-numeric one among the
 * classes shown.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalAvulsa : ModeloDocumentoFiscal
    {
        public NotaFiscalAvulsa() : base(ModelosDocumentoFiscal.NotaFiscalAvulsa
            , "Nota Fiscal Avulsa"
            , "1B")
        {
        }
    }
}
