/*
 * Groups a moved quantity under a lot name and validity date, and nests the serials and the
 * row/column entries that belong to that lot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoLoteDto
    {
        public string Lote { get; set; } = string.Empty;
        /// <summary>
        /// DateTime is a value type, so an unset validity reads as DateTime.MinValue instead of
        /// null.
        /// </summary>
        public DateTime Validade { get; set; } = DateTime.MinValue;
        public decimal Quantidade { get; set; }
        public IEnumerable<ItemMovimentadoSerialDto> Seriais { get; set; } = Enumerable.Empty<ItemMovimentadoSerialDto>();
        public IEnumerable<ItemMovimentadoGradeDto> Grades { get; set; } = Enumerable.Empty<ItemMovimentadoGradeDto>(); 
    }

}
