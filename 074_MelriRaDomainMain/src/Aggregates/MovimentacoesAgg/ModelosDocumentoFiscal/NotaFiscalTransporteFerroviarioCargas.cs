/*
 * Implements IModeloCtrc; its constructor fixes Codigo 33, which matches the factory case, and
 * model string "27".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalTransporteFerroviarioCargas : ModeloDocumentoFiscal, IModeloCtrc
    {
        public NotaFiscalTransporteFerroviarioCargas()
            : base(33, "Nota Fiscal de Transporte Ferroviário de Cargas", "27")
        {
        }
    }
}
