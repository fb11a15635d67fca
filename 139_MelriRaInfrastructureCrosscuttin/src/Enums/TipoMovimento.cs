/*
 * Internal enum for remittance at 0, return at 1, or other at 2.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    internal enum TipoMovimento
    {
        Remessa = 0,
        Retorno = 1,
        Outro = 2
    }


}
