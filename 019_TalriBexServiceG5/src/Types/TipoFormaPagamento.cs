/*
 * Payment methods in which codes 1–5, 10–13 and 99 carry a Description label. The numbering has
 * gaps, so values can't be treated as a dense range.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoFormaPagamento
    {
        [Description("Dinheiro")]
        Dinheiro = 1,
        [Description("Cheque")]
        Cheque = 2,
        [Description("Cartão de Crédito")]
        CartaoDeCredito = 3,
        [Description("Cartão de Débito")]
        CartaoDeDebito = 4,
        [Description("Crédito Loja")]
        CreditoLoja = 5,
        [Description("Vale Alimentação")]
        ValeAlimentacao = 10,
        [Description("Vale Refeição")]
        ValeRefeicao = 11,
        [Description("Vale Presente")]
        ValePresente = 12,
        [Description("Vale Combustível")]
        ValeCombustivel = 13,
        [Description("Outros")]
        Outros = 99,
        /// <summary>
        /// Members 100–102 have no Description attribute, so a label lookup finds none for them.
        /// </summary>
        CartaoDebito = 100,
        CartãoLigacaoDebito = 101,
        Debito = 102
    }
}
