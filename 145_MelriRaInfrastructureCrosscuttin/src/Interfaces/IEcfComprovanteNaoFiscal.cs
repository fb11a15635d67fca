/*
 * Settable non-fiscal totalizer entry with an id, index, description, counter and value, listed by
 * IEcf.TotalizadoresNaoFiscais.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfComprovanteNaoFiscal
	{
		int Id { get; set; }

		string Indice { get; set; }

		string Descricao { get; set; }

		int Contador { get; set; }

		decimal Valor { get; set; }
	}
}
