/*
 * AdRem IBS and CBS rates; the reform IPercentualMonofasico declares both again without inheriting
 * this interface.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualAdRem
    {
        decimal AliquotaAdRemIbs { get; }

        decimal AliquotaAdRemCbs { get; }
    }
}
