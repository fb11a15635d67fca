/*
 * Presumed-credit contract: a CodigoCreditoPresumidoIbsCbs with the IBS and CBS credit values, in
 * an interface declared partial.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualCreditoPresumido
    {
        CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; }

        decimal ValorCreditoPresumidoIbs { get; }

        decimal ValorCreditoPresumidoCbs { get; }
    }
}
