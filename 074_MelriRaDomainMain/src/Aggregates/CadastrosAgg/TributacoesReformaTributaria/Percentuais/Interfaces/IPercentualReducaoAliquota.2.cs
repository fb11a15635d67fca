namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Reduced reform rates with the resulting effective rates for IBS, municipal IBS and CBS.
    /// </summary>
    public partial interface IPercentualReducaoAliquota
    {

        decimal PercentualEfetivoIbs { get; }

        decimal PercentualEfetivoIbsMunicipio { get; }

        decimal PercentualEfetivoCbs { get; }
    }
}
