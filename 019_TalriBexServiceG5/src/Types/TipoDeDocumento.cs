/*
 * CupomFiscal is 1, ComprovanteNaoFiscal 2 and NotaFiscal 3; 0 has no name.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeDocumento
    {
        CupomFiscal = 1,
        ComprovanteNaoFiscal,
        NotaFiscal
    }
}
