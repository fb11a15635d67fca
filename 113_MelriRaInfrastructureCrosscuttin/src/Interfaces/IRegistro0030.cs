/*
 * Contract for the taxpayer's address and contact record; COD_MUN is an int, and the other fields
 * are strings.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0030 : IRegistro
    {
        string ENDERECO { get; set; }

        string NUM { get; set; }

        string COMPL { get; set; }

        string BAIRRO { get; set; }

        string UF { get; set; }

        int COD_MUN { get; set; }

        string CEP { get; set; }

        string NUM_TEL { get; set; }

        string EMAIL { get; set; }
    }
}
