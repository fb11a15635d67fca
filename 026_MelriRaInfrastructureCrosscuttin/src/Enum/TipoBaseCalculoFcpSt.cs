namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How the base of the poverty fund under substitution (FCP-ST) is calculated.
    /// </summary>
    public enum TipoBaseCalculoFcpSt
    {
        BaseCalculoST = 0,
        BaseCalculoICMS = 1,
        ValorOperacao = 2,
        ValorStIntegral = 3,
        BaseCalculoStPercentual = 4,
        BaseCalculoStValor = 5,
        MesmaBaseCalculo = 6,
        PorPercentualIcms = 7,
        AdValorem = 8,
        SubstituicaoTributaria = 9
    }
}
