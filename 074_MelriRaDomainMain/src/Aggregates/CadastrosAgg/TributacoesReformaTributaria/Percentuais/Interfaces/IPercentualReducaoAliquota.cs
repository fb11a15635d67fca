namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// All percentages run from 0 to 100; each effective rate multiplies by (1 - p/100) for its own
    /// reduction and again for the government cut. Example: rate 10, reduction 40, government cut
    /// 50 gives 10 * 0.6 * 0.5 = 3.
    /// </summary>
    public partial interface IPercentualReducaoAliquota
    {
        /// <summary>
        /// Percentual de Redução de Aliquota Ibs. Entre 0 e 100
        /// </summary>
        /// <remarks>
        /// Gerado
        /// Se 10 o percentual de redução de ibs fosse de 10% 
        /// </remarks>
        decimal PercentualReducaoAliquotaIbs { get; }

        /// <summary>
        /// Percentual de Redução de Aliquota Ibs do municipio. Entre 0 e 100
        /// Gerado
        /// </summary>
        decimal PercentualReducaoAliquotaIbsMunicipio { get; }

        /// <summary>
        /// Percentual de Redução de Aliquota Cbs. Entre 0 e 100
        /// Gerado
        /// </summary>
        decimal PercentualReducaoAliquotaCbs { get; }

        /// <summary>
        /// Percentual de redução de Aliquota por compras em Orgão Governametais. Entre 0 e 100.
        /// </summary>
        decimal PercentualReducaoCompraGovernamental { get; }
    }
}
