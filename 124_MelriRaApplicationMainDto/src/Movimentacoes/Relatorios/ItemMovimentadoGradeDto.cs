/*
 * Holds one row and column pair (Linha, Coluna) with a decimal quantity and the serials listed
 * under it, for a report item.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoGradeDto
    {
        public string Linha { get; set; } = string.Empty;
        public string Coluna { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        /// <summary>
        /// Starts as an empty sequence rather than null, so it can be enumerated without a check.
        /// </summary>
        public IEnumerable<ItemMovimentadoSerialDto> Seriais { get; set; } = Enumerable.Empty<ItemMovimentadoSerialDto>();
    }

}
