/*
 * Discount-or-surcharge kind and amount passed to the IEcf totalizing methods.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfDescontoAcrescimo
	{
		EcfTipo.DescontoAcrescimo Tipo { get; set; }

		decimal Valor { get; set; }
	}
}
