/*
 * ePharma fiscal document kind, numbered from 1: coupon, NFC-e or SAT.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public enum TipoDocumentoFiscal
    {
        CupomFiscal = 1,
        NFCe = 2,
        Sat = 3
    }
}
