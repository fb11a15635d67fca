namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of situation 811: adjustment of an earlier competence month.
    /// </summary>
    public interface IGrupoIbsCbs811 : IPercentualReformaTributaria, IAjusteDeCompetencia
    {
    }
}
