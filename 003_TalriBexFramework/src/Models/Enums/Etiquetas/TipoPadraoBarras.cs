/*
 * Barcode symbologies numbered 0 to 24 in alphabetical order without gaps, so Codabar is the
 * default value. Because each value is explicit, a new symbology can take 25; renumbering to keep
 * it alphabetical would change what any stored number means.
 */
namespace TalriBex.Framework.Models.Enums.Etiquetas
{
    public enum TipoPadraoBarras
    {
        Codabar = 0,
        Code11 = 1,
        Code128 = 2,
        Code39 = 3,
        Code39Extended = 4,
        Code93 = 5,
        Code93Extended = 6,
        CodeMSI = 7,
        DataMatrix = 8,
        DataMatrixGS1 = 9,
        EAN128 = 10,
        EAN13 = 11,
        EAN8 = 12,
        Industrial2of5 = 13,
        IntelligentMail = 14,
        Interleaved2of5 = 15,
        Matrix2of5 = 16,
        PDF417 = 17,
        PostNet = 18,
        QRCode = 19,
        UPCA = 20,
        UPCE0 = 21,
        UPCE1 = 22,
        UPCSupplemental2 = 23,
        UPCSupplemental5 = 24,
    }
}
