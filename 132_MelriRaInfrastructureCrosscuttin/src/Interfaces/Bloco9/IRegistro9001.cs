/*
 * Declares record 9001 with a read-only IND_MOV, so its movement indicator is decided by the
 * implementing class.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9
{
    public interface IRegistro9001 : IRegistro
    {
        Enum.IndicadorDeMovimento IND_MOV { get; }
    }
}
