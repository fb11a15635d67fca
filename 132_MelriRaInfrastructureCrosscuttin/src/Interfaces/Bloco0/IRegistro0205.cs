/*
 * Contract for a 0205 entry under a 0200 item. It has two string fields and a DT_INI and DT_FIM
 * date pair.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0205 : IRegistro
    {
        string DESCR_ANT_ITEM { get; set; }

        DateTime DT_INI { get; set; }

        DateTime DT_FIM { get; set; }

        string COD_ANT_ITEM { get; set; }
    }
}
