/*
 * Implements IModeloCtrc; the constructor fixes Codigo 26, which factory case 26 maps back to this
 * type, and model "07".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalServicoTransporte : ModeloDocumentoFiscal, IModeloCtrc
    {
        public NotaFiscalServicoTransporte() : base(26, "Nota Fiscal de Serviço de Transporte", "07")
        {
        }
    }
}
