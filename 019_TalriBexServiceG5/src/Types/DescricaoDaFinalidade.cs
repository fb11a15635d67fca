/*
 * Declaration purpose codes valued 1, 2, 3 and 5, without display texts.
 */
namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// There are no members at 0 or 4, so stored numbers outside 1, 2, 3 and 5 map to unnamed
    /// values.
    /// </summary>
    public enum DescricaoDaFinalidade
    {
        Normal = 1,
        RetificacaoTotalDeArquivoSubstituicaoTotalDeInformacoesPrestadasPeloContribuinteReferentesAEstePeriodo = 2,
        RetificacaoAditivaDeArquivoAcrescimoDeInformacaoNaoIncluidaEmArquivosJaApresentados = 3,
        DesfazimentoArquivoDeInformacaoReferenteAOperacoesPrestacoesNaoEfetivadas = 5
    }
}
