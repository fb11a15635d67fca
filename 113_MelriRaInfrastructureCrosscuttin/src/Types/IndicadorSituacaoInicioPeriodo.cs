/*
 * Start-of-period situation numbered 0 to 2, each with a display text in DescricaoAttribute; the
 * regular case is 0, so an unset field defaults to it.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    public enum IndicadorSituacaoInicioPeriodo
    {
        [DescricaoAttribute("Regular (Início no primeiro dia do ano)")]
        RegularInicioPrimeiroDiaAno = 0,

        [DescricaoAttribute("Abertura (Início de atividades no ano-calendário)")]
        AberturaInicioAtividadesAnoCalendario = 1,

        [DescricaoAttribute("Início de obrigatoriedade da escrituração no curso do ano calendário")]
        InicioObrigatoriedadeEscrituracaoCursoAnoCalendario = 2
    }
}
