/*
 * Marks a SPED Fiscal file as original or substitute, and the Descriptions hold the digit codes 0
 * and 1.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeSpedFiscal
    {
        [Description("0")]
        ArquivoOriginal,
        [Description("1")]
        ArquivoSubstituto
    }
}
