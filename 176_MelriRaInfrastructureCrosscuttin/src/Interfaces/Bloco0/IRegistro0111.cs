/*
 * Contract for the 0111 record: five settable decimal amounts; nothing here ties REC_BRU_TOTAL to
 * the other four.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0111 : IRegistro
    {
        decimal REC_BRU_NCUM_TRIB_MI { get; set; }
        decimal REC_BRU_NCUM_NT_MI { get; set; }
        decimal REC_BRU_NCUM_EXP { get; set; }
        decimal REC_BRU_CUM { get; set; }
        decimal REC_BRU_TOTAL { get; set; }
    }
}
