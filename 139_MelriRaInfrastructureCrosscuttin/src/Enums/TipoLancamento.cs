/*
 * Char-backed enum: (char)TipoLancamento.Debito is 'D', and Credito is 'C'.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum TipoLancamento
    {
        Debito = 'D',
        Credito = 'C'
    }
}
