/*
 * Marks a remittance or return file as production (1) or test (2).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeArquivoRemessaRetorno
    {
        [Description("Produção")]
        Producao = 1,
        [Description("Teste")]
        Teste = 2
    }
}
