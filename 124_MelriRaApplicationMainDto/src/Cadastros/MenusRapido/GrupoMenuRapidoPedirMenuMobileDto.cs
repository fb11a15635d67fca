/*
 * Carries one menu group's settings and its add-on, bonus and predefinition lists as plain
 * settable properties, with no behaviour of its own. Each string starts as string.Empty and each
 * sequence as an empty enumerable, so a new instance has no null members until a caller assigns
 * one.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Enum;

    public class GrupoMenuRapidoPedirMenuMobileDto
    {
        public string Id { get; set; } = string.Empty;
        public bool Ativo { get; set; }
        public string Descricao { get; set; } = string.Empty;
        public int QuantidadeMinima { get; set; }
        public int QuantidadeMaxima { get; set; }
        public decimal ValorBonificacaoPorItem { get; set; }
        public bool UtilizarItemMaiorValor { get; set; }
        public string Observacao { get; set; } = string.Empty;
        public string ImagemBase64 { get; set; } = string.Empty;
        public TipoGrupoMenu TipoGrupo { get; set; }
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        /// <summary>
        /// These defaults are empty sequences from Enumerable.Empty, so callers fill a list by
        /// assigning a whole new sequence rather than adding items to it.
        /// </summary>
        public IEnumerable<ItemAdicionalMenuRapidoDto> Adicionais { get; set; } = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public IEnumerable<ItemAdicionalMenuRapidoDto> Bonificacoes { get; set; } = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public IEnumerable<string> PredefinicoesCadastradas { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<string> PredefinicoesSelecionadas { get; set; } = Enumerable.Empty<string>();
    }
}
