/*
 * Read-only contract pairing a PercentualRegular entity with the regular amounts for Ibs, Ibs
 * municipio and Cbs.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoPercentualRegular
    {
        /// <summary>
        /// The percentage source and the amounts are separate members, and nothing in this contract
        /// derives one from the other.
        /// </summary>
        PercentualRegular PercentualRegular {get;}

        decimal ValorIbsRegular { get; }
        decimal ValorIbsRegularMunicipio { get; }
        decimal ValorCbsRegular { get; }
    }
}
