/*
 * A fixed document model: Codigo 5, which the factory maps to it, and model string "2E".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class CupomFiscalBilhetePassagem : ModeloDocumentoFiscal
    {
        public CupomFiscalBilhetePassagem()
            : base(5, "Cupom Fiscal Bilhete de Passagem", "2E")
        {
        }
    }
}
