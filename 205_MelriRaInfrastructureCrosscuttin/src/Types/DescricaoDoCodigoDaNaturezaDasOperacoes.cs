/*
 * Names the operation-nature codes, with explicit values 1 to 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types {
    /// <summary>
    /// No member is 0, so an unassigned field names no member.
    /// </summary>
    public enum DescricaoDoCodigoDaNaturezaDasOperacoes {
        InterestaduaisSomenteOperacoesSujeitasAoRegimeDeSubstituicaoTributaria = 1,
        InterestaduaisOperacoesComOuSemSubstituicaoTributaria = 2,
        TotalidadeDasOperacoesDoInformante = 3
    }
}
