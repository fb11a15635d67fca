/*
 * Wraps a sequence of purchase-suggestion rows as one object.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Entradas.SugestaoCompra
{
    public class SugestoesCompraDto
    {
        public IEnumerable<SugestaoCompraDto> SugestoesCompra { get; set; }
    }
}
