/*
 * Mobile cash-flow report holding an opening balance with its date and a sequence of rows, which
 * defaults to empty rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class FluxoCaixaMobileDto : BaseDto
    {
        public string DataSaldoAnterior { get; set; } = string.Empty;
        public decimal SaldoAnterior { get; set; }
        public IEnumerable<FluxoCaixaItemMobileDto> Itens { get; set; } = Enumerable.Empty<FluxoCaixaItemMobileDto>();
    }
}
