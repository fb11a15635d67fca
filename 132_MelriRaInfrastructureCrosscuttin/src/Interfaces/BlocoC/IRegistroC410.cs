/*
 * Declares a record holding the PIS and COFINS totals, written as fields 1 and 2 with two decimals
 * each.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Both totals are nullable decimals, so either one may be left unset.
    /// </summary>
    public interface IRegistroC410 : IRegistro
    {
        /// <summary>Total do PIS</summary>
        [Field(1, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Total do COFINS</summary>
        [Field(2, Decimals:2)]
        decimal? VL_COFINS { get; set; }
    }
}
