/*
 * A fixed model with Codigo 19 and model "25", which matches factory case 19.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ManifestoCarga : ModeloDocumentoFiscal
    {
        public ManifestoCarga() : base(19, "Manifesto de Carga", "25")
        {
        }
    }
}
