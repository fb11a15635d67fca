/*
 * Read-only contract for reform-tax amounts and rates: amounts exist for Ibs, Ibs Uf, Ibs
 * municipio and Cbs, while rates exist only for Ibs, Ibs municipio and Cbs, with no Uf rate.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoTributadoReformaTributaria
    {



        decimal ValorIbs { get; }
        decimal ValorIbsUf { get; }
        decimal ValorIbsMunicipio { get; }
        decimal ValorCbs { get; }
        decimal AliquotaIbs { get; }
        decimal AliquotaIbsMunicipio { get; }
        decimal AliquotaCbs { get; }


    }
}
