/*
 * Contract for a 0175 entry, held in a 0150 participant's list. It has a date plus two string
 * fields.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0175 : IRegistro
    {
        DateTime DT_ALT { get; set; }

        string NR_CAMPO { get; set; }

        string CONT_ANT { get; set; }
    }
}
