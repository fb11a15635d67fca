/*
 * Inventory identification choice: Codigo, Barras or Ncm, valued 0 to 2, with display texts.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ClassificacaoFiscalInventario
    {
        [Description("Código")]
        Codigo = 0,

        [Description("Código de Barras")]
        Barras = 1,

        [Description("Classificação fiscal (NCM)")]
        Ncm = 2
    }
}
