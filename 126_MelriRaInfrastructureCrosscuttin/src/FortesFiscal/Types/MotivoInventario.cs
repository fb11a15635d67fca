/*
 * Reasons for taking an inventory, with explicit codes 1 to 5. Each member carries a Portuguese
 * description in DescricaoAttribute. Code that reads the attribute gets that text, while the
 * numeric value stays the code.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{    
    public enum MotivoInventario
    {
        [DescricaoAttribute("No final do período")]
        NoFinalPeriodo = 1,

        [DescricaoAttribute("Na mudança de forma de tributação da mercadoria (ICMS)")]
        NaMudancaTributacaoMercadoria = 2,

        [DescricaoAttribute("Na solicitação da baixa cadastral, paralisação temporária e outras situações")]
        NaSolicitacaoBaixaParalisacaoOutras = 3,

        [DescricaoAttribute("Na alteração de regime de pagamento – condição do contribuinte")]
        NaAlteracaoRegimePagamento = 4,

        [DescricaoAttribute("Por determinação dos fiscos")]
        PorDeterminacaoFiscos = 5
    }
}
