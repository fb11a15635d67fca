/*
 * Report shape of a quick menu: a description and its item rows, both starting empty rather than
 * null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    using System.Collections.Generic;
    using System.Linq;

    public class MenuRapidoRelatorioDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual IEnumerable<ItemMenuRapidoRelatorioDto> ItensMenuRapido { get; set; } = Enumerable.Empty<ItemMenuRapidoRelatorioDto>();
    }
}
