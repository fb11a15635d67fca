/*
 * Read-only contract for presumed-credit data: a CodigoCreditoPresumidoIbsCbs code, Ibs and Cbs
 * percentages and amounts, and separate amounts under suspensive condition.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoPercentualCreditoPresumido
    {
        CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get;  }
        decimal PercentualCreditoPresumidoIbs { get; }
        decimal PercentualCreditoPresumidoCbs { get; }

        decimal ValorCreditoPresumidoIbs { get; }
        decimal ValorCreditoPresumidoCbs { get; }

        decimal ValorCreditoPresumidoIbsCondicaoSuspensiva { get; }
        decimal ValorCreditoPresumidoCbsCondicaoSuspensiva { get; }

        /// <summary>
        /// Only the suspensive-condition amount has an Ibs municipio variant; there is no municipio
        /// percentage or plain municipio amount here.
        /// </summary>
        decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva { get; }
    }
}
