/*
 * Shapes a company product for the mobile client: descriptive and code fields, stock and price
 * figures, stock-control flags, printer settings, and nested collections of grid barcodes and
 * price-table items.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ProdutoEmpresaMobileDto : EntityDto
    {

        /// <summary>
        /// The raw byte array stays for older sales-force clients, while new readers use
        /// ImagemBase64, and the obsolete attribute makes any use of it draw a warning.
        /// </summary>
        [System.Obsolete("Usar ImagemBase64. Propriedade mantida por compatibilidade com versões antigas do Força de Vendas.")]
        public byte[] Imagem { get; set; } = new byte[0];

        public string ImagemBase64 { get; set; } = string.Empty;

        public string Descricao { get; set; } = string.Empty;

        public string UnidadeMedida { get; set; } = string.Empty;

        public string CodigoInterno { get; set; } = string.Empty;

        public string CodigoBarras { get; set; } = string.Empty;

        public string Marca { get; set; } = string.Empty;

        public decimal Quantidade { get; set; }

        public decimal QuantidadeSaldo { get; set; }

        public decimal PrecoVenda { get; set; }

        public decimal PrecoCusto { get; set; }

        public decimal LimiteDesconto { get; set; }

        public string SubGrupoReferencia { get; set; } = string.Empty;

        public string EmpresaReferencia { get; set; } = string.Empty;

        public string Caracteristica { get; set; } = string.Empty;

        public bool Vendavel { get; set; }

        public string ImpressoraReferencia { get; set; } = string.Empty;

        public string CaminhoImpressora { get; set; } = string.Empty;

        public int AvancoPapel { get; set; }

        public bool IsEstoqueLote { get; set; }

        public bool IsEstoqueGrade { get; set; }

        public bool IsEstoqueSerial { get; set; }

        public string PrecoReferencia { get; set; } = string.Empty;

        public bool DisponivelApp { get; set; }

        /// <summary>
        /// Both collections start as empty sequences rather than null, so consumers can enumerate
        /// them without a null check unless a caller assigns null.
        /// </summary>
        public IEnumerable<BarrasGradeMobileDto> BarrasGrades { get; set; } = Enumerable.Empty<BarrasGradeMobileDto>();

        public IEnumerable<ItemTabelaPrecoMobileDto> ItensTabelaPreco { get; set; } = Enumerable.Empty<ItemTabelaPrecoMobileDto>();

        /// <summary>
        /// Unlike the collections, this has no default and stays null until set.
        /// </summary>
        public CondicaoEspecialMobileDto CondicaoEspecial { get; set; }
    }

    public class BarrasGradeMobileDto
    {
        /// <summary>
        /// Links a grid barcode back to its product by reference string, and both properties
        /// default to null.
        /// </summary>
        public string ProdutoEmpresaReferencia { get; set; }

        public string CodigoBarras { get; set; }
    }
}
