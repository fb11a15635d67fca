/*
 * Contract for the 0005 record, a single child of 0001 made up entirely of string fields, with no
 * child records.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0005 : IRegistro
    {
        string FANTASIA { get; set; }

        string CEP { get; set; }

        string END { get; set; }

        string NUM { get; set; }

        string COMPL { get; set; }

        string BAIRRO { get; set; }

        string FONE { get; set; }

        string FAX { get; set; }

        string EMAIL { get; set; }
    }
}
