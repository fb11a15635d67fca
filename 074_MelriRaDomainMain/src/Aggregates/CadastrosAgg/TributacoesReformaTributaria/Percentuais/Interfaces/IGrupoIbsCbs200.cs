using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Rates, reductions, presumed credits, regular rates and base for one IBS and CBS group, with
    /// the effective rates and amounts derived from them.
    /// </summary>
    public interface IGrupoIbsCbs200 : IPercentualIcmsProgressivo, IPercentualReducaoAliquota, IPercentualCreditoPresumido, IPercentualRegular, IValorBaseCalculo, IPercentualEstornoCredito
    {
        /// <summary>
        /// Aliquota Efetiva de Ibs ja deduzindo a porcentagens de reduções
        /// </summary>
        decimal PercentualEfetivoIbs { get; }
        /// <summary>
        /// Aliquota Efetiva de Ibs do municipio ja deduzindo a porcentagens de reduções
        /// </summary>
        decimal PercentualEfetivoIbsMunicipio { get; }

        /// <summary>
        /// Aliquota Efetiva de Cbs ja deduzindo a porcentagens de reduções
        /// </summary>
        decimal PercentualEfetivoCbs { get; }
        /// <summary>
        /// Valor de Ibs
        /// </summary>
        decimal ValorIbs { get; }
        /// <summary>
        /// Valor de Ibs do municipio
        /// </summary>
        decimal ValorIbsMunicipio { get; }
        /// <summary>
        /// Valor de Cbs
        /// </summary>
        decimal ValorCbs { get; }
        /// <summary>
        /// Presumed credit amounts are stored values, not worked out from
        /// PercentualCreditoPresumidoIbs or PercentualCreditoPresumidoCbs.
        /// </summary>
        decimal ValorCreditoPresumidoIbs { get; }
        decimal ValorCreditoPresumidoCbs { get; }
    }

}
