/*
 * Codes how accounting records are kept. The even values 0, 2 and 4 are for digital files, the odd
 * values 1, 3 and 5 are for paper or microfilm, and 9 means bookkeeping is not required.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeApresentacaoDaEscrituracaoContabil
    {
        CompletaRegistradaEmArquivoDigital = 0,
        CompletaRegistradaEmPapelMicrofilmeFichasAvulsasOuFichasFolhasContinuas = 1,
        SimplificadaRegistradaEmArquivoDigital = 2,
        SimplificadaRegistradaPapelMicrofilmeFichasAvulsasOuFichasFolhasContinuas = 3,
        LivroCaixaRegistradoEmArquivoDigital = 4,
        LivroCaixaRegistradoPapelMicrofilmeFichasAvulsasOuFichasFolhasContinuas = 5,
        NaoObrigadoAEscriturar = 9
    }
}
