/*
 * Contract for 0190 entries, repeated on 0001, pairing UNID with DESCR.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0190 : IRegistro
    {
        string UNID { get; set; }

        string DESCR { get; set; }
    }
}
