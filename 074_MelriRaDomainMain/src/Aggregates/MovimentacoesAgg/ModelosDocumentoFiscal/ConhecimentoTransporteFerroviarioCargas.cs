/*
 * Implements IModeloCtrc; the constructor sets Codigo 31, which the factory maps back to this
 * class, and model "11".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteFerroviarioCargas : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteFerroviarioCargas()
            : base(31, "Conhecimento Transporte Ferroviário de Cargas", "11")
        {
        }
    }
}
