/*
 * Null-object composition that reads as no product, no components, zero values, empty stock and a
 * false price flag. Each reference getter builds a new empty instance on every read, so nothing
 * assigned through the inherited setters is ever visible.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Entradas.Composicoes
{
    public class ComposicaoMontagemDtoNull : ComposicaoMontagemDto
    {
        public override bool AtualizarPreco => false;

        public override ProdutoServicoEmpresaDto Composicao => new ProdutoServicoEmpresaDtoNull();

        public override IEnumerable<ComponenteMontagemDto> Componentes => new List<ComponenteMontagemDtoNull>();

        public override decimal ValorCustoComponentes => 0;

        public override decimal ValorVendaComponentes => 0;

        public override decimal QuantidadeDisponivelParaMontar => 0;

        public override decimal Quantidade => 0;

        public override EstoqueDto Estoque => new EstoqueDtoNull();

        /// <summary>
        /// ToText comes from the base chain and is blanked here, so the null-object renders as
        /// empty text.
        /// </summary>
        public override string ToText => string.Empty;
    }
}
