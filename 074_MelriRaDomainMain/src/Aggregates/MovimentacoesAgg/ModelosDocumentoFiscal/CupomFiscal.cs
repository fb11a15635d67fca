/*
 * A fixed model with Codigo 25 and model "2D", built by factory case 25.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class CupomFiscal : ModeloDocumentoFiscal
    {
        public CupomFiscal() : base(25, "Cupom Fiscal", "2D")
        {
        }
    }
}
