/*
 * Stock entry that adds lots to the shared EstoqueMobileDto fields; Lotes stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueLoteMobileDto : EstoqueMobileDto
    {
        public IEnumerable<LoteMobileDto> Lotes { get; set; }
    }
}
