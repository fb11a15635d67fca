/*
 * Model for code ResumoMovimentoDiario, value 13, with model string "18"; the code and the string
 * differ.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ResumoMovimentoDiario : ModeloDocumentoFiscal
    {
        public ResumoMovimentoDiario() : base(ModelosDocumentoFiscal.ResumoMovimentoDiario
            , "Resumo de Movimento Diário"
            , "18")
        {
        }
    }
}
