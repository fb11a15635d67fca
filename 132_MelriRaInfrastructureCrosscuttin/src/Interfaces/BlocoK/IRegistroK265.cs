/*
 * IRegistro child of IRegistroK260 with an item code and two decimal quantities, QTD_CONS and
 * QTD_RET.
 */
#region

using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK265 : IRegistro
    {
        string COD_ITEM { get; set; }

        decimal QTD_CONS { get; set; }

        decimal QTD_RET { get; set; }
    }
}
