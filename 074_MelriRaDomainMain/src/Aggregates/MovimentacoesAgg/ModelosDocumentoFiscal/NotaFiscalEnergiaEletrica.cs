/*
 * Model for code NotaFiscalEnergiaEletrica with model string "06"; the leading zero is part of the
 * string that ObterPorModelo must receive.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalEnergiaEletrica : ModeloDocumentoFiscal
    {
        public NotaFiscalEnergiaEletrica() : base(ModelosDocumentoFiscal.NotaFiscalEnergiaEletrica
            , "Nota Fiscal/Conta de Energia Elétrica"
            , "06")
        {
        }
    }
}
