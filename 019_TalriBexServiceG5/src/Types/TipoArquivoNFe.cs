/*
 * Eighteen NF-e file kinds valued 0 to 17 whose names keep mixed casing, so a case-sensitive
 * Enum.Parse needs the exact spelling, such as retconsReciNFe.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoArquivoNFe
    {
        NFe,
        enviNFe,
        retEnviNFe,
        consReciNFe,
        retconsReciNFe,
        procNFe,
        cancNFe,
        retCancNFe,
        procCancNFe,
        inutNFe,
        retInutNFe,
        procInutNFe,
        consSitNFe,
        retconsSitNFe,
        consStatServ,
        retConsStatServ,
        consCad,
        retConsCad
    }
}
