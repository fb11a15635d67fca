/*
 * Validity unit: days or months, both labeled, plus an unlabeled TempoLimitado (2).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoValidade
    {
        [Description("Dias")]
        Dias = 0,
        [Description("Meses")]
        Meses = 1,
        TempoLimitado = 2
    }
}
