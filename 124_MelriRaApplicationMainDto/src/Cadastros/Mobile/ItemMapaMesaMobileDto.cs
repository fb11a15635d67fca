/*
 * Carries one table's state for a mobile table map: account number, customer, table number, status
 * text, total and reservations, on top of what BaseDto supplies.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemMapaMesaMobileDto : BaseDto
    {
        public long NumeroMesaConta { get; set; }

        public string NomeCliente { get; set; } = string.Empty;

        public string PessoaReferencia { get; set; } = string.Empty;

        public int NumeroMesa { get; set; }

        public string Situacao { get; set; } = string.Empty;

        public decimal Total { get; set; }

        /// <summary>
        /// Starts as an empty sequence, so a table with no reservations enumerates to nothing
        /// rather than null.
        /// </summary>
        public IEnumerable<ReservaMesaMobileDto> ReservasMesa { get; set; } = Enumerable.Empty<ReservaMesaMobileDto>();

        public string DataHoraAbertura { get; set; } = string.Empty;
    }
}
