/*
 * Stock entry that adds a per-grid breakdown to the shared EstoqueMobileDto fields; Grades stays
 * null until assigned.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueGradeMobileDto : EstoqueMobileDto
    {
        public IEnumerable<GradeMobileDto> Grades { get; set; }
    }
}
