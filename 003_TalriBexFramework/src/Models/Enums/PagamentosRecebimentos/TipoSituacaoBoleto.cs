/*
 * Bank slip states from 0 to 5, each with a label; AguardandoRemessa is 0, so a default value
 * starts as waiting for remittance, and later states pair registered/not registered and
 * settled/not settled.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoSituacaoBoleto
    {
        [Description("Aguardando remessa")]
        AguardandoRemessa = 0,
        [Description("Remetido ao banco")]
        RemetidoAoBanco = 1,
        [Description("Registrado no banco")]
        RegistradoNoBanco = 2,
        [Description("Não registrado no banco")]
        NaoRegistradoNoBanco = 3,
        [Description("Liquidado")]
        Liquidado = 4,
        [Description("Não liquidado")]
        NaoLiquidado = 5,
    }
}
