/*
 * NF-e emission mode: Normal (0), the default, or Contingencia (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ConfiguracaoEmissaoNfe
    {
        [Description("Emissão normal")]
        Normal = 0,

        [Description("Emissão em contingência (Modalidade selecionada)")]
        Contingencia = 1
    }
}
