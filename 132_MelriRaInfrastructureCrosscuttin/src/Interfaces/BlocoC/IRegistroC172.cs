using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// ISSQN detail of an item. ALIQ_ISSQN keeps five decimals, while the base and the tax amount
    /// keep two. For example, a base of 100.00 at a rate of 5.00000 gives a tax of 5.00.
    /// </summary>
    public interface IRegistroC172 : IRegistro
    {
        /// <summary>
        /// Valor da Base de Cálculo do ISSQN
        /// </summary>
        [Field(1, Decimals:2)]
        decimal VL_BC_ISSQN { get; set; }

        /// <summary>
        /// Alíquota do ISSQN
        /// </summary>
        [Field(2, Decimals = 5)]
        decimal ALIQ_ISSQN { get; set; }

        /// <summary>
        /// Valor do ISSQN
        /// </summary>
        [Field(3, Decimals:2)]
        decimal VL_ISSQN { get; set; }
    }
}
