namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The price a price table starts from.
    /// </summary>
    public enum BaseCalculoTabelaPreco
    {
        DoCusto = 0,
        PMVP = 1,
        PercentualSobreItem = 2,
        PrecoVenda = 3,
        CustoMedio = 4
    }
}
