/*
 * Boleto processing states valued 0 to 5 with display Descriptions, then NaoProcessado and
 * Processado set explicitly to 6 and 7 without Descriptions; these explicit values match what
 * implicit numbering would give.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum StatusProcessamentoDoBoleto
    {
        [Description("Aguardando remessa")]
        AguardandoRemessa,
        [Description("Remetido ao banco")]
        RemetidoAoBanco,
        [Description("Registrado no banco")]
        RegistradoNoBanco,
        [Description("Não registrado no banco")]
        NaoRegistradoNoBanco,
        [Description("Liquidado")]
        Liquidado,
        [Description("Liquidação após baixa ou não registrado")]
        LiquidacaoAposBaixaOuNaoRegistrado,
        NaoProcessado = 6,
        Processado = 7
    }
}
