/*
 * Kinds of referenced movement or document, numbered 0 to 10. None of them carries a Description
 * attribute.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoMovimentacaoReferenciada
    {
        NfeReferenciada = 0,
        NfeReferenciadaSomenteChaveDeAcesso = 1,
        NfpReferenciada = 2,
        CupomFiscalReferenciado = 3,
        Outros = 4,
        CupomFiscal = 5,
        NotaFicalEletronica = 6,
        NotaFiscalEletronica = 7,
        NotaFiscalModelo55Complementar = 8,
        NotaFiscalProdutorRural = 9,
        VendasNf1EModelo4 = 10
    }
}
