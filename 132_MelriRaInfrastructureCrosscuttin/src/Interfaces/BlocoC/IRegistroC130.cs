using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Totals of services carried on a goods document. VL_SERV_NT and VL_BC_ISSQN are plain
    /// decimals, so they always hold a value, zero when there is nothing to report. Every other
    /// amount is nullable and may be left empty. All values are written with two decimals, so 150.5
    /// becomes 150.50.
    /// </summary>
    public interface IRegistroC130 : IRegistro
    {
        /// <summary>
        /// Valor total do serviço não-tributado
        /// </summary>
        [Field(1, Decimals:2)]
        decimal VL_SERV_NT { get; set; }

        /// <summary>
        /// Valor total da base de cálculo do ISSQN
        /// </summary>
        [Field(2, Decimals:2)]
        decimal VL_BC_ISSQN { get; set; }

        /// <summary>
        /// Valor total do ISSQN
        /// </summary>
        [Field(3, Decimals:2)]
        decimal? VL_ISSQN { get; set; }

        /// <summary>
        /// Valor total da base de cálculo do IRRF
        /// </summary>
        [Field(4, Decimals:2)]
        decimal? VL_BC_IRRF { get; set; }

        /// <summary>
        /// Valor total do IRRF
        /// </summary>
        [Field(5, Decimals:2)]
        decimal? VL_IRRF { get; set; }

        /// <summary>
        /// Valor total da base de cálculo da Contribuição Previdenciária sobre Serviços
        /// </summary>
        [Field(6, Decimals:2)]
        decimal? VL_BC_PREV { get; set; }

        /// <summary>
        /// Valor total da Contribuição Previdenciária sobre Serviços, retida na fonte
        /// </summary>
        [Field(7, Decimals:2)]
        decimal? VL_PREV { get; set; }
    }
}
