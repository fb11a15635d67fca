/*
 * A fixed model: Codigo 12, the factory's case for it, and model "17", set through the base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class DespachoTransporte : ModeloDocumentoFiscal
    {
        public DespachoTransporte() : base(12, "Despacho de Transporte", "17")
        {
        }
    }
}
