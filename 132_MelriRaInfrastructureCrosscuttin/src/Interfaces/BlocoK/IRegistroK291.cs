/*
 * IRegistro child of IRegistroK290 with an item code and a decimal quantity.
 */
#region

using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK291 : IRegistro
    {
        string COD_ITEM { get; set; }

        decimal QTD { get; set; }
    }
}
