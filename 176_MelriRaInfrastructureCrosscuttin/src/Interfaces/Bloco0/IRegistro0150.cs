/*
 * Contract for the 0150 record: settable text fields, an int COD_PAIS and a nullable COD_MUN.
 * Besides the CNPJ and CPF properties, SetarCNPJCPF accepts one combined string.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0150 : IRegistro
    {
        string COD_PART { get; set; }
        string NOME { get; set; }
        int COD_PAIS { get; set; }
        string CNPJ { get; set; }
        string CPF { get; set; }
        string IE { get; set; }
        int? COD_MUN { get; set; }
        string SUFRAMA { get; set; }
        string END { get; set; }
        string NUM { get; set; }
        string COMPL { get; set; }
        string BAIRRO { get; set; }

        void SetarCNPJCPF(string cnpjCpf);
    }
}
