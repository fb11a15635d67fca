using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// One instalment of a credit title. NUM_PARC is the instalment number, DT_VCTO its due date,
    /// and VL_PARC the amount, written with two decimals.
    /// </summary>
    public interface IRegistroC141 : IRegistro
    {
        /// <summary>
        /// Número da parcela a receber/pagar
        /// </summary>
        [Field(1)]
        int NUM_PARC { get; set; }

        /// <summary>
        /// Data de vencimento da parcela
        /// </summary>
        [Field(2)]
        DateTime DT_VCTO { get; set; }

        /// <summary>
        /// Valor da parcela
        /// </summary>
        [Field(3, Decimals:2)]
        decimal VL_PARC { get; set; }
    }
}
