/*
 * XML layout versions with implicit values 0 through 3 and no labels.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum VersaoLayoutXml
    {
        ZeroZeroSeis,
        ZeroZeroSete,
        ZeroZeroOito,
        ZeroZeroNove
    }
}
