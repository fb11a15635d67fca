/*
 * A fixed document model returned by the factory for code 8; its constructor sets model string
 * "13" through the base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class BilhetePassagemRodoviario : ModeloDocumentoFiscal
    {
        public BilhetePassagemRodoviario() : base(8, "Bilhete de Passagem Rodoviário", "13")
        {
        }
    }
}
