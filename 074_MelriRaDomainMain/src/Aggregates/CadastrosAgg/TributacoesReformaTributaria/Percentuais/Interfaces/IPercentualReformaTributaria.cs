/*
 * Combines the IBS/CBS group contract with the taxed-percentage marker.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualReformaTributaria : IGrupoIbsCbs200, IPercentualTributado
    {

    }
}
