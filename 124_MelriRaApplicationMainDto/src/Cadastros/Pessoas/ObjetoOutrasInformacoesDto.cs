/*
 * Wraps a single ToText string, which, unlike the sibling DTOs, gets no initial value.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class ObjetoOutrasInformacoesDto
	{
		public string ToText { get; set; }
	}
}
