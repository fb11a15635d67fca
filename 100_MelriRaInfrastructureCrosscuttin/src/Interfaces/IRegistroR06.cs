/*
 * Declares the property contract for an R06 record: COO, GNF, GRG and CDC counters, a Denominacao
 * code from DenominacaoRegistroR06, a final emission date-time and ECF identification.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR06 : IRegistroPafEcf, IRegistro
    {
        /// <summary>
        /// This is typed as string here, while IRegistroR04, IRegistroR05 and IRegistroR07 type
        /// NumeroDoUsuario as int.
        /// </summary>
        string NumeroDoUsuario { get; set; }
        int COO { get; set; }
        int GNF { get; set; }
        int GRG { get; set; }
        int CDC { get; set; }
        DenominacaoRegistroR06 Denominacao { get; set; }
        DateTime DataHoraFinalDeEmissao { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
    }
}
