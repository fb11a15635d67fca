/*
 * Also implements IModeloCtrc; the constructor fixes Codigo 28, the factory's case for this type,
 * and the alphanumeric model string "8B".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteCargasAvulso : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteCargasAvulso()
            : base(28, "Conhecimento de Transporte de Cargas Avulso", "8B")
        {
        }
    }
}
