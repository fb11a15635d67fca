namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// A rate of an item that the state tax does not reach.
    /// </summary>
    public interface IPercentualNaoTributado : IPercentual
    {
    }
}
