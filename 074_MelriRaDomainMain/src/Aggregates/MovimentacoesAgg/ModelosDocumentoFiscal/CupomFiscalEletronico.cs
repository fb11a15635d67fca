/*
 * A fixed model for factory code 22, storing its description and model "59" through the base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class CupomFiscalEletronico : ModeloDocumentoFiscal
    {
        public CupomFiscalEletronico() : base(22, "Cupom Fiscal Eletrônico - CF-e", "59")
        {
        }
    }
}
