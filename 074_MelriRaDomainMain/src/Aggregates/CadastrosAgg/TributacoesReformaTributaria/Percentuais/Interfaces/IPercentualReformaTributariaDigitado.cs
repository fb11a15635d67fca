/*
 * Contract for IBS/CBS percentages entered by hand, building on the full reform percentage
 * contract and adding the presumed-credit code, which the inherited interfaces lack.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualReformaTributariaDigitado : IPercentualReformaTributaria
    {
        /// <summary>
        /// These members repeat names from inherited interfaces and hide them, so one public
        /// property in an implementing class satisfies both declarations.
        /// </summary>
        decimal AliquotaIbs { get;  }
        decimal AliquotaCbs { get;  }
        decimal PercentualIcmsProgressivo { get; }
        decimal PercentualReducaoAliquotaIbsMunicipio { get; }
        decimal PercentualReducaoAliquotaIbs { get;  }
        decimal PercentualReducaoAliquotaCbs { get;  }
        decimal PercentualCreditoPresumidoIbs { get;  }
        decimal PercentualCreditoPresumidoCbs { get;  }
        CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get;  }
        PercentualRegular PercentualRegular { get;  }
    }
}
