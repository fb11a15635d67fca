namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Reductions of the IBS and CBS base.
    /// </summary>
    public interface IPercentualReducaoBaseCalculo
    {
        decimal PercentualReducaoBaseCalculoIbs { get; }

        decimal PercentualReducaoBaseCalculoCbs { get; }
    }
}
