/*
 * Pharmaceutical dosage units numbered 0 to 7 with Portuguese labels, such as ampoule, capsule,
 * tablet and millilitre. Ampola is 0 and so the default value.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UnidadeFarmacotecnica
    {
        [Description("Ampola")]
        Ampola = 0,
        [Description("Cápsula")]
        Capsula = 1,
        [Description("Cartela")]
        Cartela = 2,
        [Description("Comprimido")]
        Comprimido = 3,
        [Description("Dose")]
        Dose = 4,
        [Description("Mililitro")]
        Mililitro = 5,
        [Description("Refil")]
        Refil = 6,
        [Description("Tira")]
        Tira = 7,
    }
}
