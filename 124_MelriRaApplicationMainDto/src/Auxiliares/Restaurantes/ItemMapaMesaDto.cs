/*
 * Holds one restaurant table's state for a table map: its numbers, self-service title, open or
 * closed status, opening time, reservations, running total and delivery flag. Defaults describe a
 * closed table with nothing set.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMapaMesaDto
    {
        public long NumeroMesa { get; set; }
        public int NumeroMesaMobile { get; set; }
        public string TituloAutoAtendimento { get; set; } = string.Empty;
        public SituacaoMesaConta Situacao { get; set; } = SituacaoMesaConta.Fechada;
        public DateTime DataHoraAbertura { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts as an empty sequence of the null-object reservation type, never null, so callers
        /// can enumerate it without a null check.
        /// </summary>
        public IEnumerable<ReservaMesaDto> ReservasMesa { get; set; } = Enumerable.Empty<ReservaMesaDtoNull>();
        public decimal Total { get; set; }
        public bool IsDelivery { get; set; }
    }
}
