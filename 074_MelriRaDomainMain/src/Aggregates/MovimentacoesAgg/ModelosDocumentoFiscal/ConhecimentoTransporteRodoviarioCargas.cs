/*
 * Implements IModeloCtrc; the constructor fixes Codigo 27, the factory case that produces this
 * type, and model "08".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteRodoviarioCargas : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteRodoviarioCargas()
            : base(27, "Conhecimento de Transporte Rodoviário de Cargas", "08")
        {
        }
    }
}
