/*
 * IRegistro record holding a DateTime, two item codes and two decimal quantities.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK220 : IRegistro
    {
        DateTime DT_MOV { get; set; }

        string COD_ITEM_ORI { get; set; }

        string COD_ITEM_DEST { get; set; }

        decimal QTD_ORI { get; set; }

        /// <summary>
        /// Nullable, unlike QTD_ORI, so this quantity may stay unset.
        /// </summary>
        decimal? QTD_DEST { get; set; }
    }
}
