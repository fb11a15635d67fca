/*
 * Settable payment kind (id, index, description, PermiteVinculado, value), listed by
 * IEcf.EspeciesPagamento.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfEspeciePagamento
	{
		int Id { get; set; }

		string Indice { get; set; }

		string Descricao { get; set; }

		bool PermiteVinculado { get; set; }

		decimal Valor { get; set; }
	}
}
