/*
 * Carries one medicine item with its barcode, authorization, description and company product
 * reference. It also holds the requested, informed, daily-prescribed and authorized quantities,
 * plus the unit, subsidized and total prices. Every member is plain storage with no checks.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemFarmaciaPopularDto
    {
        /// <summary>
        /// Text fields start empty instead of null, so reads return "" until a caller assigns null;
        /// decimals start at zero.
        /// </summary>
        private string codigoBarra = string.Empty;
        private string autorizacaoMedicamento = string.Empty;
        private string descricao = string.Empty;
        private string produtoServicoEmpresaReferencia = string.Empty;

        public string CodigoBarra
        {
            get => this.codigoBarra;
            set => this.codigoBarra = value;
        }

        public string AutorizacaoMedicamento
        {
            get => this.autorizacaoMedicamento;
            set => this.autorizacaoMedicamento = value;
        }

        public string Descricao
        {
            get => this.descricao;
            set => this.descricao = value;
        }

        public string ProdutoServicoEmpresaReferencia
        {
            get => this.produtoServicoEmpresaReferencia;
            set => this.produtoServicoEmpresaReferencia = value;
        }

        public decimal QuantidadeSolicitada { get; set; }

        public decimal QuantidadeInformada { get; set; }

        public decimal ValorUnitarioVendaApresentacao { get; set; }

        public decimal ValorPrecoSubsidiadoMs { get; set; }

        public decimal ValorPrecoSubsidiadoPaciente { get; set; }

        public decimal QuantidadeDiariaPrescrita { get; set; }

        public decimal QuantidadeAutorizada { get; set; }

        /// <summary>
        /// Stored as given; no member here multiplies ValorUnitarioVendaApresentacao by a quantity
        /// to fill it.
        /// </summary>
        public decimal TotalPrecoVendaApresentacao { get; set; }
    }
}
