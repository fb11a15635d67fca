/*
 * Declares five enum members, NotaDeCompra through Cfe, which take the implicit values 0 to 4 in
 * declared order.
 */
namespace TalriBex.FrameworkDfe.Enums
{
    public enum TipoArquivoXml
    {
        NotaDeCompra,
        NfeEntrada,
        NfeSaida,
        Nfce,
        Cfe
    }
}
