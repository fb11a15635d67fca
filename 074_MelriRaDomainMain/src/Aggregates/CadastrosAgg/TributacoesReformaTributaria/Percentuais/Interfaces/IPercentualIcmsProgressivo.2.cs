/*
 * Progressive ICMS percentage, mixed into the reform IPercentualTributado.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualIcmsProgressivo
    {
        decimal PercentualIcmsProgressivo { get; }
    }
}
