/*
 * IRegistro record with the same member shape as IRegistroK235: a DateTime, item code, decimal
 * quantity and COD_INS_SUBST, with no children.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK255 : IRegistro
    {
        DateTime DT_CONS { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD { get; set; }

        string COD_INS_SUBST { get; set; }
    }
}
