/*
 * Output mode for the medicine acquisition balance report: check report (0) or final book (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoRelatorioBalancoArquisicaoMedicamento
    {
        [Description("Relatório para Conferência")]
        RelatorioParaConferencia = 0,
        [Description("Livro Definitivo")]
        LivroDefinitivo = 1,
    }
}
