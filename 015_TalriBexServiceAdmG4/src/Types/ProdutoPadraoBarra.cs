/*
 * Barcode standards are numbered from zero, so Ean8 is the default value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum ProdutoPadraoBarra
    {
        Ean8 = 0,
        Ean13 = 1,
        Gtin = 2,
        Peso = 3,
    }
}
