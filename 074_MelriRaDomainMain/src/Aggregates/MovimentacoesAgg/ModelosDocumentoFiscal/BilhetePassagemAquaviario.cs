/*
 * A fixed document model: the constructor hands Codigo 9, the description and model "14" to the
 * base class.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class BilhetePassagemAquaviario : ModeloDocumentoFiscal
    {
        public BilhetePassagemAquaviario() : base(9, "Bilhete de Passagem Aquaviário", "14")
        {
        }
    }
}
