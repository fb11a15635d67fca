/*
 * Describes a price table for the mobile client: whether it discounts, which base it computes
 * from, a percentage, a commission percentage and its item list.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class TabelaPrecoMobileDto : EntityDto
    {
        public string Descricao { get; set; } = string.Empty;

        public bool IsDesconto { get; set; }

        public bool IsBaseCalculoPrecoVenda { get; set; }

        public BaseCalculoTabelaPreco BaseCalculo { get; set; }

        public decimal Percentual { get; set; }

        /// <summary>
        /// Starts as an empty sequence rather than null.
        /// </summary>
        public IEnumerable<TabelaPrecoItemMobileDto> Itens { get; set; } = Enumerable.Empty<TabelaPrecoItemMobileDto>();

        public TipoItensTabelaPreco TipoItensTabelaPreco { get; set; }

        public decimal PercentualComissao { get; set; }
    }
}
