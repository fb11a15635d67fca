/*
 * Groups the menu items sold with their add-ons and totals both lists together.
 */
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemAdicionalVendidoCardapioDto
    {
        public IEnumerable<ItemVendidoCardapioDto> ItemVendido { get; set; } = Enumerable.Empty<ItemVendidoCardapioDto>();

        public IEnumerable<AdicionalVendidoCardapioDto> Adicionais { get; set; } = Enumerable.Empty<AdicionalVendidoCardapioDto>();

        /// <summary>
        /// Summed on every read, and both lists default to empty, which gives 0. Items totalling 10
        /// and 20 plus one add-on of 5 give 35.
        /// </summary>
        public decimal TotalGeral => ItemVendido.Sum(x => x.Total) + Adicionais.Sum(x => x.Total);
    }
}
