/*
 * Stores timing, service location and priority for a DAV/OS attached to a movement, plus a list of
 * transferred entries that each hold another number and point back by MovimentacaoDavOsId.
 */
using System;
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDavOs
	{
		public int Id { get; set; }
		public DateTime DataHoraRecebimento { get; set; }
		/// <summary>
		/// Forecast and finish times are nullable, while DataHoraRecebimento is not and reads
		/// MinValue if never assigned.
		/// </summary>
		public DateTime? DataHoraPrevisao { get; set; }
		public DateTime? DataHoraTermino { get; set; }
		public LocalAtendimento TipoAtendimento { get; set; }
		public Prioridade TipoPrioridade { get; set; }

		public IList<MovimentacaoDavOsTransferido> MovimentacaoDavsOsTransferidos { get; set; }
	}

	public class MovimentacaoDavOsTransferido
	{
		public int Id { get; set; }
		public int NumeroDavOs { get; set; }
		public int MovimentacaoDavOsId { get; set; }
	}
}
