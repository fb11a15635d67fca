/*
 * Settable tax-rate record holding an id, index text, percentage, Tributacao kind and value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfAliquota
	{
		int Id { get; set; }

		string Indice { get; set; }

		decimal Percentual { get; set; }

		Tributacao Tipo { get; set; }

		decimal Valor { get; set; }
	}
}
