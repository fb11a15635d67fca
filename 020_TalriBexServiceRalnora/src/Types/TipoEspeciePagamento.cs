/*
 * Payment kinds numbered contiguously from 0 (Dinheiro) to 7 (Boleto).
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoEspeciePagamento
    {
        Dinheiro = 0,
        Cartao = 1,
        Prazo = 2,
        Cheque = 3,
        Vale = 4,
        Convenio = 5,
        CartaoPos = 6, 
        Boleto = 7,
    }
}
