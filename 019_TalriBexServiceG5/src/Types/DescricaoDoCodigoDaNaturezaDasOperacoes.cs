/*
 * Codes for the nature of operations, valued 1 to 3; default value 0 is not a member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum DescricaoDoCodigoDaNaturezaDasOperacoes
    {
        InterestaduaisSomenteOperacoesSujeitasAoRegimeDeSubstituicaoTributaria = 1,
        InterestaduaisOperacoesComOuSemSubstituicaoTributaria = 2,
        TotalidadeDasOperacoesDoInformante = 3
    }
}
