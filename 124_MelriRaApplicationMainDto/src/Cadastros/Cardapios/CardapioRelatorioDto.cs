/*
 * Pairs a menu description with its report items for reporting. Both start empty rather than null,
 * so iterating ItensCardapio on a new instance yields zero items.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class CardapioRelatorioDto
    {
        [AllowNull]
        private string descricao = string.Empty;
        [AllowNull]
        private IEnumerable<ItemCardapioRelatorioDto> itensCardapio = Enumerable.Empty<ItemCardapioRelatorioDto>();

        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public virtual IEnumerable<ItemCardapioRelatorioDto> ItensCardapio
        {
            get { return itensCardapio; }
            set { itensCardapio = value; }
        }
    }
}
