/*
 * Contract for 0600 entries, held in a get-only list on 0001. It has one date field and two string
 * fields.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0600 : IRegistro
    {
        DateTime DT_ALT { get; set; }

        string COD_CCUS { get; set; }

        string CCUS { get; set; }
    }
}
