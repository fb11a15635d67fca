/*
 * Stock entry that adds serial numbers; Seriais stays null until assigned.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class EstoqueSerialMobileDto : EstoqueMobileDto
	{	
		public IEnumerable<SerialDto> Seriais{ get; set; }
    }
}
