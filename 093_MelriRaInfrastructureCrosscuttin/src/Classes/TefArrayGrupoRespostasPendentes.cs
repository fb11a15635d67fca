/*
 * Pending-response group: payment kind index, payment order and total amount.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public struct TefArrayGrupoRespostasPendentes
    {
        public String IndiceEspeciePagamento { get; set; }
        public Int32 OrdemPagamento { get; set; }
        public Decimal Total { get; set; }
    }
}
