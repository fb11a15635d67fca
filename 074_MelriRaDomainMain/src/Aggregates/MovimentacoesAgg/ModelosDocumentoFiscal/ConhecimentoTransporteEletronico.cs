/*
 * Implements IModeloCtrc and fixes Codigo 34, the value ModeloDocumentoFiscalFactory maps to this
 * type, plus model "57".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ConhecimentoTransporteEletronico : ModeloDocumentoFiscal, IModeloCtrc
    {
        public ConhecimentoTransporteEletronico()
            : base(34, "Conhecimento de Transporte Eletrônico - CT-e", "57")
        {
        }
    }
}
