/*
 * Supplies a placeholder group whose overridden getters return fixed empty values: empty text,
 * zero limits and bonus, TipoGrupoMenu.PrePreenchido, a price table placeholder and empty
 * sequences. Only getters are overridden, so values passed to the inherited setters are stored but
 * never read back; Observacao, ItensToText and Id keep the base behaviour.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class GrupoMenuRapidoDtoNull : GrupoMenuRapidoDto
    {
        public override string Descricao => string.Empty;
        public override int QuantidadeMinima => 0;
        public override int QuantidadeMaxima => 0;
        public override bool UtilizarItemMaiorValor => false;
        public override decimal ValorBonificacaoPorItem => decimal.Zero;
        public override string TabelaPrecoReferencia => string.Empty;
        /// <summary>
        /// Each read builds a new instance, so two reads never return the same object.
        /// </summary>
        public override byte[] Imagem => new byte[0];
        public override TipoGrupoMenu TipoGrupo => TipoGrupoMenu.PrePreenchido;
        public override TabelaPrecoDto TabelaPreco => new TabelaPrecoDtoNull();
        public override IEnumerable<ItemAdicionalMenuRapidoDto> Bonificacoes => new List<ItemAdicionalMenuRapidoDto>();
        public override IEnumerable<ItemAdicionalMenuRapidoDto> Adicionais => new List<ItemAdicionalMenuRapidoDto>();
        public override IEnumerable<string> PredefinicoesCadastradas => Enumerable.Empty<string>();
        public override IEnumerable<string> PredefinicoesSelecionadas => Enumerable.Empty<string>();
    }
}
