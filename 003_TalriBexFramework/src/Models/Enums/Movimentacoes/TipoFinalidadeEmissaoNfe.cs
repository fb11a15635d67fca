/*
 * NF-e emission purposes 1 to 4; labels do not always repeat the member name, e.g. AjusteEstorno
 * displays as NF-e ajuste.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoFinalidadeEmissaoNfe
    {
        [Description("NF-e normal")]
        Normal = 1,
        [Description("NF-e complementar")]
        Complementar = 2,
        [Description("NF-e ajuste")]
        AjusteEstorno = 3,
        [Description("Devolução de mercadoria")]
        DevolucaoRetorno = 4,
    }
}
