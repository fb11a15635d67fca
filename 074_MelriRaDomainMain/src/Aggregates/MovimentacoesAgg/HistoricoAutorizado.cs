/*
 * Declares a history entry type that adds a protocol number and an XML payload, both writable only
 * from within the class hierarchy.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
	public partial class HistoricoAutorizado : Historico
	{
		public virtual string NumeroProtocolo { get; protected set; }
		public virtual string Xml { get; protected set; }

		public HistoricoAutorizado()
		{
		}
	}

}
