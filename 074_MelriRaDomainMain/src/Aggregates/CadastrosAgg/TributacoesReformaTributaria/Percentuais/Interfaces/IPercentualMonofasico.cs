/*
 * Reform monofásico contract with sixteen read-only decimals, eight rates followed by eight
 * values, where each IBS member is paired with a CBS member across the plain, retention, retained
 * and deferred cases.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualMonofasico
    {
        decimal AliquotaAdRemIbs { get; }

        decimal AliquotaAdRemCbs { get; }

        decimal AliquotaAdRemIbsSujeitoRetencao { get; }

        decimal AliquotaAdRemCbsSujeitoRetencao { get; }

        decimal AliquotaAdRemIbsRetidoAnteriormente { get; }

        decimal AliquotaAdRemCbsRetidoAnteriormente { get; }

        decimal PercentualDiferimentoImpostoMonofasicoIbs { get; }

        decimal PercentualDiferimentoImpostoMonofasicoCbs { get; }

        decimal ValorIbsMonofasico { get; }

        decimal ValorCbsMonofasico { get; }

        decimal ValorIbsMonofasicoSujeitoRetencao { get; }

        decimal ValorCbsMonofasicoSujeitoRetencao { get; }

        /// <summary>
        /// These values are named Retido while the matching rates above are named
        /// RetidoAnteriormente; the contract does not link the two groups.
        /// </summary>
        decimal ValorIbsMonofasicoRetido { get; }

        decimal ValorCbsMonofasicoRetido { get; }

        decimal ValorIbsMonofasicoDiferido { get; }

        decimal ValorCbsMonofasicoDiferido { get; }
    }
}
