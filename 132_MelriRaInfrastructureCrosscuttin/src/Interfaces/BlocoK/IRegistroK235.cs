/*
 * IRegistro record with a DateTime, an item code, a decimal quantity and a second code,
 * COD_INS_SUBST; it owns no child list.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK235 : IRegistro
    {
        DateTime DT_SAIDA { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD { get; set; }

        string COD_INS_SUBST { get; set; }
    }
}
