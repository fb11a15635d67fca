/*
 * Model for code NotaFiscalProdutor with model string "04", which it passes unchanged to the base
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalProdutor : ModeloDocumentoFiscal
    {
        public NotaFiscalProdutor() : base(ModelosDocumentoFiscal.NotaFiscalProdutor
            , "Nota Fiscal de Produtor"
            , "04")
        {
        }
    }
}
