/*
 * Pairs a price-table reference with the item's value in that table.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemTabelaPrecoMobileDto
    {
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        public decimal Valor { get; set; }
    }
}
