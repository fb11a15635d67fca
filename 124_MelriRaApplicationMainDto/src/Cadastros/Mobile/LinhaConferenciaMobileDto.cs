/*
 * Holds a single text line, which is set to an empty string on construction rather than null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class LinhaConferenciaMobileDto : BaseDto
	{
		public string Linha
		{
			get;
			set;
		}

		public LinhaConferenciaMobileDto()
		{
			Linha = string.Empty;
		}
	}
}
