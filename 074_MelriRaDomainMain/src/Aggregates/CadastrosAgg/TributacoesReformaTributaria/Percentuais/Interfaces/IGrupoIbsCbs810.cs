namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of situation 810: presumed credit of the Manaus free-trade zone, by the month it is taken.
    /// </summary>
    public interface IGrupoIbsCbs810 : IPercentualReformaTributaria, IApropriacaoCreditoPresumidoZfm
    {
    }
}
