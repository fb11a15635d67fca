/*
 * Contract for the 0190 record: settable UNID and DESCR text fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0190 : IRegistro
    {
        string UNID { get; set; }
        string DESCR { get; set; }
    }
}
