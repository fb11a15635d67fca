/*
 * IRegistro child of IRegistroK300, with the same members as IRegistroK301: item code and decimal
 * quantity.
 */
#region

using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK302 : IRegistro
    {
        string COD_ITEM { get; set; }

        decimal QTD { get; set; }
    }
}
