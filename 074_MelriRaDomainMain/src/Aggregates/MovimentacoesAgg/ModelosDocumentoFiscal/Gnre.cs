/*
 * A fixed model with Codigo 17 and model "23", returned by factory case 17.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class Gnre : ModeloDocumentoFiscal
    {
        public Gnre() : base(17, "GNRE", "23")
        {
        }
    }
}
