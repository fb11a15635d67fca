/*
 * Model for code NotaFiscalAguaCanalizada with model string "29"; its only behaviour is the fixed
 * arguments it passes to the base constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalAguaCanalizada : ModeloDocumentoFiscal
    {
        public NotaFiscalAguaCanalizada() : base(ModelosDocumentoFiscal.NotaFiscalAguaCanalizada
            , "Nota Fiscal/Conta de Fornecimento de Água Canalizada"
            , "29")
        {
        }
    }
}
