/*
 * Carries the data of one item as a mutable bag of strings, integer tax codes, decimal amounts,
 * nested DTOs and sequences, with no logic beyond storing what is assigned. Reference-type members
 * start as string.Empty, a matching ...Null instance or an empty sequence, so a new instance
 * returns no nulls until a caller assigns one. Every member is virtual so that
 * ItemNaoImportadoNFeDtoNull can replace its storage or return fixed empty values.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
    using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Lets DataContractSerializer accept an ItemNaoImportadoNFeDtoNull wherever this type is
    /// declared, such as in a collection or a property typed as the base class.
    /// </summary>
    [KnownType(typeof(ItemNaoImportadoNFeDtoNull))]
    public class ItemNaoImportadoNFeDto
    {
        /// <summary>
        /// Each reference field starts as string.Empty or a ...Null instance, so a fresh object
        /// reads as empty rather than null; the setters do no checks, so an assigned null is stored
        /// and returned as is.
        /// </summary>
        private string codigo = string.Empty;
        private string barras = string.Empty;
        private string barrasTributavel = string.Empty;
        private string descricao = string.Empty;
        private NCMNBSDto ncm = new NCMNBSDtoNull();
        private string unidade = string.Empty;
        private TipoItemDto tipoItem = new TipoItemDtoNull();
        private string cest = string.Empty;
        private ProdutoServicoEmpresaDto produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
        private ItemRelacaoProdutoFornecedorDto itemRelacaoProdutoFornecedor = new ItemRelacaoProdutoFornecedorDtoNull();
        private string unidadeTributavel = string.Empty;
        /// <summary>
        /// Enumerable.Empty of the Null element type fits this field because IEnumerable&lt;T&gt;
        /// is covariant, and the sequence holds no elements.
        /// </summary>
        private IEnumerable<LoteItemNaoImportadoNFeDto> lotes = Enumerable.Empty<LoteItemNaoImportadoNFeDtoNull>();
        private MedicamentoItemNaoImportadoNFeDto medicamento = new MedicamentoItemNaoImportadoNFeDtoNull();
        private IEnumerable<RelacaoDadosFornecedorEntradaDto> relacoesDadosFornecedorEntrada = Enumerable.Empty<RelacaoDadosFornecedorEntradaDtoNull>();

        public virtual string Codigo
        {
            get => this.codigo;

            set => this.codigo = value;
        }

        public virtual string Barras
        {
            get => this.barras;

            set => this.barras = value;
        }

        public virtual string BarrasTributavel
        {
            get => this.barrasTributavel;

            set => this.barrasTributavel = value;
        }

        public virtual string Descricao
        {
            get => this.descricao;

            set => this.descricao = value;
        }

        public virtual NCMNBSDto Ncm
        {
            get => this.ncm;

            set => this.ncm = value;
        }

        public virtual string Unidade
        {
            get => this.unidade;

            set => this.unidade = value;
        }

        /// <summary>
        /// Value-type members without an initializer start at 0, and the nullable ones start at
        /// null.
        /// </summary>
        public virtual int Cfop { get; set; }

        public virtual int? CstCsosn { get; set; }

        public virtual decimal ValorUnitario { get; set; }

        public virtual TipoItemDto TipoItem
        {
            get => this.tipoItem;

            set => this.tipoItem = value;
        }

        public virtual string Cest
        {
            get => this.cest;

            set => this.cest = value;
        }

        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get => this.produtoServicoEmpresa;

            set => this.produtoServicoEmpresa = value;
        }

        public virtual ItemRelacaoProdutoFornecedorDto ItemRelacaoProdutoFornecedor
        {
            get => this.itemRelacaoProdutoFornecedor;

            set => this.itemRelacaoProdutoFornecedor = value;
        }

        public virtual string UnidadeTributavel
        {
            get => this.unidadeTributavel;

            set => this.unidadeTributavel = value;
        }

        public virtual decimal Quantidade { get; set; }
        
        /// <summary>
        /// Unlike the other nullable members, CodigoAnp starts at 0 rather than null, so code
        /// testing HasValue finds a value on a new instance.
        /// </summary>
        public virtual int? CodigoAnp { get; set; } = 0;

        public virtual decimal? PercentualGlp { get; set; }

        public virtual decimal? PercentualGlpNacional { get; set; }

        public virtual decimal? PercentualGlpImportado { get; set; }

        public virtual decimal? PercentualBioDiesel { get; set; }

        public virtual IEnumerable<LoteItemNaoImportadoNFeDto> Lotes
        {
            get => this.lotes;

            set => this.lotes = value;
        }

        public virtual MedicamentoItemNaoImportadoNFeDto Medicamento
        {
            get => this.medicamento;

            set => this.medicamento = value;
        }

        public virtual IEnumerable<RelacaoDadosFornecedorEntradaDto> RelacoesDadosFornecedorEntrada
        {
            get => this.relacoesDadosFornecedorEntrada;

            set => this.relacoesDadosFornecedorEntrada = value;
        }

        public virtual int? OrigemMercadoria { get; set; }

        public virtual int CstPis { get; set; }

        public virtual int CstCofins { get; set; }

        public virtual int CstIpi { get; set; }
    }
}
