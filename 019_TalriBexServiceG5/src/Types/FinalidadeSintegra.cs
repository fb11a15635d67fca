/*
 * Gives the purpose code of a Sintegra file as 1, 2, 3 or 5. Neither 4 nor the default 0 has a
 * member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeSintegra
    {
        Normal = 1,
        RetificacaoTotalDeArquivoSubstituicaoTotalDeInformacoesPrestadasPeloContribuinteReferentesAEstePeriodo = 2,
        RetificacaoAditivaDeArquivoAcrescimoDeInformacaoNaoIncluidaEmArquivosJaApresentados = 3,
        DesfazimentoArquivoDeInformacaoReferenteAOperacoesPrestacoesNaoEfetivadas = 5
    }
}
