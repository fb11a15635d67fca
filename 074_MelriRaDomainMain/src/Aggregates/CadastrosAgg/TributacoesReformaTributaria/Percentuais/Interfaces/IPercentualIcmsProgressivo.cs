namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Besides the progressive ICMS percentage, this also carries the full IBS, municipal IBS and
    /// CBS rates before any reduction.
    /// </summary>
    public interface IPercentualIcmsProgressivo
    {
        /// <summary>
        /// AliquotaIbs
        /// </summary>
        decimal AliquotaIbs { get; }

        /// <summary>
        /// AliquotaIbsMunicipio 
        /// </summary>
        decimal AliquotaIbsMunicipio { get; }

        /// <summary>
        /// AliquotaCbs
        /// </summary>
        decimal AliquotaCbs { get; }

        /// <summary>
        /// Percentual do icms progressivo 
        /// Existem cobranças de icms progressivas de acordo com o valor da nota fiscal
        /// </summary>
        decimal PercentualIcmsProgressivo { get; }
    }
}
