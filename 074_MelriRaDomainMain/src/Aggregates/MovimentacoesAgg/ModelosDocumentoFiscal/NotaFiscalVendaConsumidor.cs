/*
 * Model for code NotaFiscalVendaConsumidor with model string "02"; ObterPorModelo finds it only
 * when given the leading zero.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalVendaConsumidor : ModeloDocumentoFiscal
    {
        public NotaFiscalVendaConsumidor() : base(ModelosDocumentoFiscal.NotaFiscalVendaConsumidor
            , "Nota Fiscal de Venda à Consumidor"
            , "02")
        {
        }
    }
}
