/*
 * Remittance and return file purpose: production at 1 or test at 2.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoFinalidadeArquivoRemesseRetorno
    {
        [Description("Produção")]
        Producao = 1,
        [Description("Teste")]
        Teste = 2,
    }
}
