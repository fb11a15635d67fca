/*
 * Contract for 0221 entries under a 0200 item: a code plus a decimal QTD_CONTIDA.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0221 : IRegistro
    {
        string COD_ITEM_ATOMICO { get; set; }

        decimal QTD_CONTIDA { get; set; }
    }
}
