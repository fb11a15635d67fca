/*
 * Same fields as IEcfDescontoAcrescimo, plus the number of the item it applies to.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfDescontoAcrescimoItem
	{
		int NumeroItem { get; set; }

		EcfTipo.DescontoAcrescimo Tipo { get; set; }

		decimal Valor { get; set; }
	}
}
