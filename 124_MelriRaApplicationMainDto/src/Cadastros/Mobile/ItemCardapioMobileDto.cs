/*
 * Plain data carrier for one menu item sent to the mobile side. It groups display text, printer
 * routing, a sale quantity, visibility and min/max limits for observations and add-ons. It has no
 * logic. Strings start empty, lists start as empty sequences and Visivel starts true, so a freshly
 * built item is visible and can be enumerated without null checks.
 */
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemCardapioMobileDto
    {
        public string Id { get; set; } = string.Empty;

        public int Ordem { get; set; }

        public string ProdutoEmpresaReferencia { get; set; } = string.Empty;

        public string DescricaoTela { get; set; } = string.Empty;

        public string ImpressoraReferencia { get; set; } = string.Empty;

        public string CaminhoImpressora { get; set; } = string.Empty;

        public int AvancoPapel { get; set; }

        public decimal QuantidadeVender { get; set; }

        public bool Visivel { get; set; } = true;

        public IEnumerable<ObservacaoRestauranteMobileDto> Observacoes { get; set; } = Enumerable.Empty<ObservacaoRestauranteMobileDto>();

        public IEnumerable<ItemAdicionalDto> Adicionais { get; set; } = Enumerable.Empty<ItemAdicionalDto>();

        /// <summary>
        /// An empty ComponenteDtoNull sequence fits here through IEnumerable covariance, which
        /// requires that type to derive from ComponenteDto.
        /// </summary>
        public IEnumerable<ComponenteDto> Componentes { get; set; } = Enumerable.Empty<ComponenteDtoNull>();

        public int MinimoObservacao { get; set; }

        public int MaximoObservacao { get; set; }

        public int MinimoAdicional { get; set; }

        public int MaximoAdicional { get; set; }

        public bool ImprimirEmFormadoDeEtiquetaDeConsumo { get; set; }

    }
}
