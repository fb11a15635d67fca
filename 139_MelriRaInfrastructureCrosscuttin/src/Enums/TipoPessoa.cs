/*
 * Internal person kind: individual at 0, legal entity at 1, other at 2.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    internal enum TipoPessoa
    {
        Fisica = 0,
        Juridica = 1,
        Outro = 2
    }
}
