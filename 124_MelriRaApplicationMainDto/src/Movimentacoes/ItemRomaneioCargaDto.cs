/*
 * Holds one line of a load manifest: movement and product references, description, internal code,
 * unit, location, quantities, gross weight, total and extra info. Text members start empty, and
 * the virtual members let ItemRomaneioCargaDtoNull replace them with fixed values.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Lets a DataContractSerializer accept an ItemRomaneioCargaDtoNull where this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(ItemRomaneioCargaDtoNull))]
    public class ItemRomaneioCargaDto
    {
        private string movimentacaoReferencia = string.Empty;
        private string produtoEmpresaReferencia = string.Empty;
        private string produtoDescricao = string.Empty;
        private string codigoInterno = string.Empty;
        private string unidadeMedida = string.Empty;
        private string localizacao = string.Empty;
        private string informacaoAdicional = string.Empty;

        public virtual string MovimentacaoReferencia
        {
            get => this.movimentacaoReferencia;
            set => this.movimentacaoReferencia = value;
        }

        public virtual string ProdutoEmpresaReferencia
        {
            get => this.produtoEmpresaReferencia;
            set => this.produtoEmpresaReferencia = value;
        }

        /// <summary>
        /// Separate from Quantidades below; neither is derived from the other, so callers must fill
        /// the one they read.
        /// </summary>
        public virtual decimal Quantidade { get; set; }

        public virtual string ProdutoDescricao
        {
            get => this.produtoDescricao;
            set => this.produtoDescricao = value;
        }

        public virtual string CodigoInterno
        {
            get => this.codigoInterno;
            set => this.codigoInterno = value;
        }

        public virtual string UnidadeMedida
        {
            get => this.unidadeMedida;
            set => this.unidadeMedida = value;
        }

        public virtual string Localizacao
        {
            get => this.localizacao;
            set => this.localizacao = value;
        }

        /// <summary>
        /// Stored as given, not computed from Quantidade.
        /// </summary>
        public virtual decimal TotalPesoBruto { get; set; }

        /// <summary>
        /// Virtual, but ItemRomaneioCargaDtoNull does not override this or Quantidades, so both
        /// stay settable and readable there.
        /// </summary>
        public virtual decimal Total { get; set; }

        public virtual decimal Quantidades { get; set; }

        public virtual string InformacaoAdicional
        {
            get => this.informacaoAdicional;
            set => this.informacaoAdicional = value;
        }
    }
}
