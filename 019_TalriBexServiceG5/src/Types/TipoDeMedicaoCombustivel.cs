/*
 * Analogico is 0 and Digital 1, with accented Descriptions.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeMedicaoCombustivel
    {
        [Description("Analógico")]
        Analogico,
        [Description("Digital")]
        Digital
    }
}
