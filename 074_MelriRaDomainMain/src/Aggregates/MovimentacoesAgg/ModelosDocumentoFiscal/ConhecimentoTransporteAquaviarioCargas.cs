/*
 * A cargo-document model that also implements IModeloCtrc; its constructor fixes Codigo 29, which
 * matches the factory case, and model "09".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteAquaviarioCargas : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteAquaviarioCargas()
            : base(29, "Conhecimento de Transporte Aquaviário de Cargas", "09")
        {
        }
    }
}
