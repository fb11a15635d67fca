namespace TalriBex.Framework.Models.Enums.TributacoesMunicipais
{
    /// <summary>
    /// The ISS situation codes a converted service item takes, as CstIss numbers them: withheld at
    /// source is 2, exempt or immune (not taxed) is 12.
    /// </summary>
    public enum SituacaoTributariaIssqn
    {
        Tributado = 1,
        TributadoRetidoNaFonte = 2,
        NaoTributado = 12,
    }
}
