/*
 * Enumerates the operational states of a CF-e unit, which is either unlocked or in one of four
 * kinds of block, with upper-case Description texts.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EstadoOperacionalCfe
    {
        [Description("DESBLOQUEADO")]
        Desbloqueado,
        [Description("BLOQUEIO SEFAZ ")]
        BloqueioSefaz,
        [Description("BLOQUEIO CONTRIBUINTE")]
        BloqueioContribuinte,
        [Description("BLOQUEIO AUTÔNOMO")]
        BloqueioAutonomo,
        [Description("BLOQUEIO PARA DESATIVAÇÃO")]
        BloqueioParaAtivacao
    }
}
