/*
 * Flat report row for a manifest line, holding internal code, description, quantity, unit,
 * location and gross weight. It has none of the virtual members or reference keys of
 * ItemRomaneioCargaDto.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemRomaneioCargaRelatorioDto
    {
        /// <summary>
        /// Text fields start empty, so a row left unfilled prints blanks rather than null.
        /// </summary>
        private string codigoInterno = string.Empty;
        private string produtoDescricao = string.Empty;
        private string unidadeMedida = string.Empty;
        private string localizacao = string.Empty;

        public string CodigoInterno
        {
            get => this.codigoInterno;
            set => this.codigoInterno = value;
        }

        public string ProdutoDescricao
        {
            get => this.produtoDescricao;
            set => this.produtoDescricao = value;
        }

        public decimal Quantidade { get; set; }

        public string UnidadeMedida
        {
            get => this.unidadeMedida;
            set => this.unidadeMedida = value;
        }

        public string Localizacao
        {
            get => this.localizacao;
            set => this.localizacao = value;
        }

        public decimal TotalPesoBruto { get; set; }
    }
}
