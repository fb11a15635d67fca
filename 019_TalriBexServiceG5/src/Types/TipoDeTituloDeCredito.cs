/*
 * Duplicata to Recibo take the values 0 to 3, and Outros is 99.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeTituloDeCredito
    {
        Duplicata,
        Cheque,
        Promissoria,
        Recibo,
        Outros = 99
    }
}
