/*
 * Freight responsibility modes 0 to 2 plus 9 for no freight, each with a label.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoModalidadeFrete
    {
        [Description("Por conta do emitente")]
        PorContaEmitente = 0,
        [Description("Por conta do destinatário/remetente")]
        PorContaDestinatarioRemetente = 1,
        [Description("Por conta de terceiros")]
        PorContaTerceiro = 2,
        [Description("Sem frete")]
        SemFrete = 9,
        /// <summary>
        /// Alias of 9 without its own Description; Enum.ToString may return either name, so a label
        /// lookup by that name can find none.
        /// </summary>
        SemCobrancaFrete = SemFrete,
    }
}
