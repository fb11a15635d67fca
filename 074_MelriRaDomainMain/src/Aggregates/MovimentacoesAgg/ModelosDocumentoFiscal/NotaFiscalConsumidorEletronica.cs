/*
 * Model for code NotaFiscalConsumidorEletronica with string "65"; ObterPorChaveAcesso builds it
 * when the key yields "65".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalConsumidorEletronica : ModeloDocumentoFiscal
    {
        public NotaFiscalConsumidorEletronica() : base(ModelosDocumentoFiscal.NotaFiscalConsumidorEletronica
            , "Nota Fiscal Consumidor Eletrônica"
            , "65")
        {
        }
    }
}
