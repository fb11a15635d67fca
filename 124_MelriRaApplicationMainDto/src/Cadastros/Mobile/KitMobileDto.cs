/*
 * Mobile view of a product kit, with description, stored total and item lines that default to an
 * empty sequence instead of null.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class KitMobileDto : EntityDto
    {
        public string Descricao { get; set; } = string.Empty;
        public bool UtilizarPrecoDosItensAoVender { get; set; }
        public decimal Total { get; set; }
        public IEnumerable<ItemKitMobileDto> Itens { get; set; } = Enumerable.Empty<ItemKitMobileDto>();
    }
}
