/*
 * Holds the items and payment methods that a condition requires. Both start as empty lists.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class CondicaoDto
    {
        public IEnumerable<ItemDto> Itens { get; set; } = new List<ItemDto>();
        public IEnumerable<FormaPagamentoDto> FormasPagamento { get; set; } = new List<FormaPagamentoDto>();
    }
}
