/*
 * Expresses a validity interval in days (0) or in months (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IntervaloValidade
    {
        [Description("Dias")]
        Dias,
        [Description("Meses")]
        Meses
    }
}
