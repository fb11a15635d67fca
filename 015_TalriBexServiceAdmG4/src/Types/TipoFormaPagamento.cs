/*
 * Payment forms use sparse codes: 1 to 5, 10 to 13, 99, and CartaoDebito at 100, a value distinct
 * from CartaoDeDebito at 4.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoFormaPagamento
    {
        Dinheiro = 1,
        Cheque = 2,
        CartaoDeCredito = 3,
        CartaoDeDebito = 4,
        CreditoLoja = 5,
        ValeAlimentacao = 10,
        ValeRefeicao = 11,
        ValePresente = 12,
        ValeCombustivel = 13,
        Outros = 99,
        CartaoDebito = 100
    }
}
