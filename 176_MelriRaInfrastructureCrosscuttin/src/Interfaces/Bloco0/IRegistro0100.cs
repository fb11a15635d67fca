/*
 * Contract for the 0100 record: thirteen settable fields, all strings except COD_MUN, a nullable
 * int that may be left unset.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0100 : IRegistro
    {
        string NOME { get; set; }
        string CPF { get; set; }
        string CRC { get; set; }
        string CNPJ { get; set; }
        string CEP { get; set; }
        string END { get; set; }
        string NUM { get; set; }
        string COMPL { get; set; }
        string BAIRRO { get; set; }
        string FONE { get; set; }
        string FAX { get; set; }
        string EMAIL { get; set; }
        int? COD_MUN { get; set; }
    }
}
