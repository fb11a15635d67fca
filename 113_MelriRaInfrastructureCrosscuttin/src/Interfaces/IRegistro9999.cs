/*
 * Contract for the closing identification record: name, document number, indicator, e-mail and
 * phone.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro9999 : IRegistro
    {
        string IDENT_NOM { get; set; }

        string IDENT_CPF_CNPJ { get; set; }

        string IND_CRC { get; set; }

        string EMAIL { get; set; }

        string FONE { get; set; }
    }
}
