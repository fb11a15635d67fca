/*
 * IRegistro child of IRegistroK270 with an item code, the same QTD_COR_POS and QTD_COR_NEG
 * decimals as its parent, and COD_INS_SUBST.
 */
#region

using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK275 : IRegistro
    {
        string COD_ITEM { get; set; }

        decimal QTD_COR_POS { get; set; }

        decimal QTD_COR_NEG { get; set; }

        string COD_INS_SUBST { get; set; }
    }
}
