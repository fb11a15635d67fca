/*
 * Names the file purpose codes 1, 2, 3 and 5.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    /// <summary>
    /// Value 4 is skipped, so casting 4 gives an unnamed value, and default 0 is unnamed too.
    /// </summary>
    public enum Finalidade
    {
        Normal = 1,
        RetificacaoTotalDeArquivoSubstituicaoTotalDeInformacoesPrestadasPeloContribuinteReferentesAEstePeriodo = 2,
        RetificacaoAditivaDeArquivoAcrescimoDeInformacaoNaoIncluidaEmArquivosJaApresentados = 3,
        DesfazimentoArquivoDeInformacaoReferenteAOperacoesPrestacoesNaoEfetivadas = 5
    }
}
