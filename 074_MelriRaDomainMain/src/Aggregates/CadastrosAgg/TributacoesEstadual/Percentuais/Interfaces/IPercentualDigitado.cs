namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// A rate whose values were typed in, as the factories build it.
    /// </summary>
    public interface IPercentualDigitado : IPercentual
    {
    }
}
