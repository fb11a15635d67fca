/*
 * Null-object variant of ItemNaoImportadoNFeDto that overrides every member of the base. Most
 * overrides keep their own storage, apart from the base's private fields, and otherwise behave
 * like the base. The get-only overrides for Cest, ProdutoServicoEmpresa,
 * ItemRelacaoProdutoFornecedor, Lotes, Medicamento, RelacoesDadosFornecedorEntrada and
 * OrigemMercadoria return fixed empty values whatever is assigned. The fuel percentages start at
 * zero instead of null.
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

    public class ItemNaoImportadoNFeDtoNull : ItemNaoImportadoNFeDto
    {
        /// <summary>
        /// These fields share names with the base class's private fields but are separate storage;
        /// the get/set overrides below use these, so the base copies stay at their initial values.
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

        public override string Codigo
        {
            get => this.codigo;

            set => this.codigo = value;
        }

        public override string Barras 
        {
            get => this.barras;

            set => this.barras = value;
        }

        public override string BarrasTributavel 
        {
            get => this.barrasTributavel;

            set => this.barrasTributavel = value;
        }

        public override string Descricao 
        {
            get => this.descricao;

            set => this.descricao = value;
        }

        public override NCMNBSDto Ncm 
        {
            get => this.ncm;

            set => this.ncm = value;
        }

        public override string Unidade 
        {
            get => this.unidade;

            set => this.unidade = value;
        }

        /// <summary>
        /// Each auto-property override has its own backing storage, separate from the base
        /// auto-property it replaces.
        /// </summary>
        public override int Cfop { get; set; }

        public override int? CstCsosn { get; set; }

        public override int CstPis { get; set; }

        public override int CstCofins { get; set; }

        public override int CstIpi { get; set; }

        public override decimal ValorUnitario { get; set; }

        public override TipoItemDto TipoItem 
        {
            get => this.tipoItem;

            set => this.tipoItem = value;
        }

        /// <summary>
        /// Only the getter is overridden, so an assignment reaches the base setter and its field,
        /// but reads through this type still return string.Empty.
        /// </summary>
        public override string Cest => string.Empty;

        /// <summary>
        /// Each read builds a new Null instance, so changes made to the returned object are not
        /// kept between reads.
        /// </summary>
        public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa => new ProdutoServicoEmpresaDtoNull();

        public override ItemRelacaoProdutoFornecedorDto ItemRelacaoProdutoFornecedor => new ItemRelacaoProdutoFornecedorDtoNull();

        public override string UnidadeTributavel 
        {
            get => this.unidadeTributavel;

            set => this.unidadeTributavel = value;
        }

        public override decimal Quantidade { get; set; }
        
        public override int? CodigoAnp { get; set; } = 0;

        /// <summary>
        /// Percentages start at zero here while the base starts them at null, so a caller testing
        /// for null sees a value on this type.
        /// </summary>
        public override decimal? PercentualGlp { get; set; } = decimal.Zero;

        public override decimal? PercentualGlpNacional { get; set; } = decimal.Zero;

        public override decimal? PercentualGlpImportado { get; set; } = decimal.Zero;

        public override decimal? PercentualBioDiesel { get; set; } = decimal.Zero;

        public override IEnumerable<LoteItemNaoImportadoNFeDto> Lotes => Enumerable.Empty<LoteItemNaoImportadoNFeDtoNull>();

        public override MedicamentoItemNaoImportadoNFeDto Medicamento => new MedicamentoItemNaoImportadoNFeDtoNull();

        public override IEnumerable<RelacaoDadosFornecedorEntradaDto> RelacoesDadosFornecedorEntrada => Enumerable.Empty<RelacaoDadosFornecedorEntradaDto>();

        /// <summary>
        /// Always null on read; an assigned value goes to the base auto-property and is not
        /// returned through this getter.
        /// </summary>
        public override int? OrigemMercadoria => default(int?);
    }
}
