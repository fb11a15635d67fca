/*
 * Operational states 0 to 4 of a SAT, each paired through DescricaoAttribute with an uppercase
 * text label, with 0 meaning unblocked and the others kinds of block.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum EstadoOperacionalSat
    {
        [DescricaoAttribute("DESBLOQUEADO")] Desbloqueado = 0,
        [DescricaoAttribute("BLOQUEIO SEFAZ ")] BloqueioSefaz = 1,
        [DescricaoAttribute("BLOQUEIO CONTRIBUINTE")] BloqueioContribuinte = 2,
        [DescricaoAttribute("BLOQUEIO AUTÔNOMO")] BloqueioAutonomo = 3,
        [DescricaoAttribute("BLOQUEIO PARA DESATIVAÇÃO")] BloqueioParaAtivacao = 4
    }
}
