/*
 * Holds a code, a quantity and a sale price as one stock-count line, with Codigo defaulting to
 * empty.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	[DataContract]
	public class ItemConferenciaEstoqueMobileDto
	{
		public string Codigo { get; set; } = string.Empty;
		public decimal Quantidade { get; set; }
		public decimal PrecoVenda { get; set; }
	}
}
