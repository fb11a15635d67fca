/*
 * Pharmaceutical units 1 to 8 without gaps, each with a Portuguese label that adds accents the
 * name lacks, as in Capsula and Cápsula; zero matches no unit.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum UnidadeFarmacotecnica
    {
        [Description("Ampola")]
        Ampola = 1,
        [Description("Cápsula")]
        Capsula = 2,
        [Description("Cartela")]
        Cartela = 3,
        [Description("Comprimido")]
        Comprimido = 4,
        [Description("Dose")]
        Dose = 5,
        [Description("Mililitro")]
        Mililitro = 6,
        [Description("Refil")]
        Refil = 7,
        [Description("Tira")]
        Tira = 8,
    }
}
