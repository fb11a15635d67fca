/*
 * Contract for 0210 entries under a 0200 item: a component code plus two decimal quantities.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0210 : IRegistro
    {
        string COD_ITEM_COMP { get; set; }

        decimal QTD_COMP { get; set; }

        decimal PERDA { get; set; }
    }
}
