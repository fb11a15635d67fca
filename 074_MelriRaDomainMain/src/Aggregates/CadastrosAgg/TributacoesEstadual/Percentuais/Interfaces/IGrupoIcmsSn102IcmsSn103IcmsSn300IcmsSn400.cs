namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional without credit, exempt, immune or not taxed (102, 103, 300 and 400).
    /// </summary>
    public interface IGrupoIcmsSn102IcmsSn103IcmsSn300IcmsSn400 : IPercentual
    {
    }
}
