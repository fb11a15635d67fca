/*
 * A fixed document model created for factory code 10; the base stores Codigo 10, this description
 * and model "15".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class BilhetePassagemNotaBagagem : ModeloDocumentoFiscal
    {
        public BilhetePassagemNotaBagagem() : base(10, "Bilhete de Passagem e Nota de Bagagem", "15")
        {
        }
    }
}
