/*
 * Implements IModeloCtrc; the constructor passes Codigo 32, this description and model string "26"
 * to ModeloDocumentoFiscal, so each instance carries those values.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteMultimodalCargas : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteMultimodalCargas()
            : base(32, "Conhecimento de Transporte Multimodal de Cargas", "26")
        {
        }
    }
}
