/*
 * Payment kinds numbered 1 to 12 with 6 skipped, plus Outros at 99; zero and 6 match no member.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoEspeciePagamento
    {
        Dinheiro = 1,
        Cartao = 2,
        Prazo = 3,
        Cheque = 4,
        Vale = 5,
        CartaoPOS = 7,
        Boleto = 8,
        Convenio = 9,
        CartaoCredito = 10,
        Duplicata = 11,
        Digital = 12,
        Outros = 99,
    }
}
