namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional, other situations (900).
    /// </summary>
    public interface IGrupoIcmsSn900 : IPercentualTributado, IPercentualReducaoBaseCalculo, IPercentualSubstituicaoTributaria, IPercentualInterno, IPercentualSimplesNacional
    {
    }
}
