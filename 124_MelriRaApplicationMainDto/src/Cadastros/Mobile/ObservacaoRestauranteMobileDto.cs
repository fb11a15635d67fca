/*
 * Holds one observation text, which starts as an empty string.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class ObservacaoRestauranteMobileDto
	{
		public string Observacao
		{
			get;
			set;
		}

		public ObservacaoRestauranteMobileDto()
		{
			Observacao = string.Empty;
		}
	}
}
