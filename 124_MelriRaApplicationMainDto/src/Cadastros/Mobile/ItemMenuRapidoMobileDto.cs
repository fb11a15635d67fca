/*
 * Describes one quick-menu entry: the product and printer it references, display and print
 * options, and nested collections of presets, complement groups and components. It is a plain data
 * holder. The minimum and maximum pairs for notes and extras are stored as given, with no check
 * that a minimum does not exceed its maximum.
 */
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemMenuRapidoMobileDto
    {
        public string Id { get; set; } = String.Empty;
        public int Ordem { get; set; }
        public string ProdutoEmpresaReferencia { get; set; } = String.Empty;
        public string DescricaoTela { get; set; } = String.Empty;
        public string ImpressoraReferencia { get; set; } = String.Empty;
        public string CaminhoImpressora { get; set; } = String.Empty;
        public int AvancoPapel { get; set; }
        public decimal QuantidadeVender { get; set; }
        /// <summary>
        /// Visivel and ItemBase are the only flags that default to true, so an object built without
        /// setting them counts as both visible and base.
        /// </summary>
        public bool Visivel { get; set; } = true;
        public bool ItemBase { get; set; } = true;

        /// <summary>
        /// The collections start as empty sequences rather than null, so consumers can enumerate
        /// them directly unless someone assigns null.
        /// </summary>
        public IEnumerable<string> Predefinicoes { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<GrupoComplementoMenuRapidoMobileDto> GruposMenuRapido { get; set; } = Enumerable.Empty<GrupoComplementoMenuRapidoMobileDto>();
        public IEnumerable<ComponenteDto> Componentes { get; set; } = Enumerable.Empty<ComponenteDto>();
        public int MinimoObservacao { get; set; }
        public int MaximoObservacao { get; set; }
        public int MinimoAdicional { get; set; }
        public int MaximoAdicional { get; set; }
        public bool ImprimirEmFormadoDeEtiquetaDeConsumo { get; set; }
    }
}
