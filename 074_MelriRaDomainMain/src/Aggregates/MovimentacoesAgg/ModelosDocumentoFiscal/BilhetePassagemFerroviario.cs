/*
 * A fixed document model, built by ModeloDocumentoFiscalFactory for code 11, with model string
 * "16" set through the base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class BilhetePassagemFerroviario : ModeloDocumentoFiscal
    {
        public BilhetePassagemFerroviario() : base(11, "Bilhete de Passagem Ferroviário", "16")
        {
        }
    }
}
