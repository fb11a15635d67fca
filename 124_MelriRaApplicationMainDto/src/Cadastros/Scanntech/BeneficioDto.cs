/*
 * Lists the items that make up a benefit and starts with an empty list.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class BeneficioDto
    {
        public IEnumerable<ItemDto> Itens { get; set; } = new List<ItemDto>();
    }
}
