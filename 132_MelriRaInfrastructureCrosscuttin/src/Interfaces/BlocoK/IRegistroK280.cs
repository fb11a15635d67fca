/*
 * IRegistro record with a DateTime, item code, QTD_COR_POS and QTD_COR_NEG decimals, an int
 * IND_EST and a COD_PART string; it has no children.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK280 : IRegistro
    {
        DateTime DT_EST { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD_COR_POS { get; set; }

        decimal QTD_COR_NEG { get; set; }

        int IND_EST { get; set; }

        string COD_PART { get; set; }
    }
}
