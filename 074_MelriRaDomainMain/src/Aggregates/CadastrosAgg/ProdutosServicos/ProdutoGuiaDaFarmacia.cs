/*
 * Turns a product record from the pharmacy guide into the domain's ProdutoServicoEmpresa. Callers
 * fill the object through the Setar methods (product, brand list, NCM list with a fallback, unit,
 * tax and company references, price type) and then call Obter, which builds the company product
 * through fluent factories. Marca, Preco and the NCM lookup read Produto, so the product must be
 * set before them, and the brand list before Obter. Estoque and Preco build a new object on every
 * read.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoGuiaDaFarmacia.Classes;
    using Estoques;
    using Marcas;
    using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
    using NsCMNsBS;
    using Precos;
    using Produtos;
    using UnidadesMedida;

    public class ProdutoGuiaDaFarmacia
    {
        /// <summary>
        /// Null until SetarMarcas runs; Marca then filters it on every access.
        /// </summary>
        private IEnumerable<Marca> _marcas;
        private Produto _produto;
        public virtual Produto Produto
        {
            get => _produto;
            set => _produto = value;
        }
        /// <summary>
        /// Exact match of the brand's DescricaoPesquisa against the product's MarcaPesquisa. The
        /// first match wins, and the result is null when nothing matches. A brand whose
        /// DescricaoPesquisa is null throws.
        /// </summary>
        public virtual Marca Marca => this._marcas.FirstOrDefault(a => a.DescricaoPesquisa.Equals(this.Produto.MarcaPesquisa));
        public virtual NCMNBS NCM { get; private set; }
        public virtual UnidadeMedida UnidadeMedida { get; private set; }
        /// <summary>
        /// Each read creates a new physical-type stock; the object holds no stock of its own.
        /// </summary>
        public virtual Estoque Estoque => FluentFactory<EstoqueFactory>.Init().SetarTipo(TipoEstoque.Fisico).Criar() as Estoque;
        #region Preenchedores
        public virtual void SetarMarcas(IEnumerable<Marca> marcas)
        {
            _marcas = marcas;
        }
        public virtual void SetarNCMNBS(IEnumerable<NCMNBS> ncms, NCMNBS ncmnbs)
        {
            // Looks up the code stored in the product's NCMPesquisa in the given list and falls
            // back to the supplied ncmnbs when no entry matches. It reads Produto, so SetarProduto
            // must be called first.
            NCM = ncms.FirstOrDefault(a => a.Codigo.Equals(Produto.NCMPesquisa)) ?? ncmnbs;
        }
        public virtual void SetarUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
        }
        public virtual void SetarTributacaoEstadual(string tributacaoEstadualReferencia)
        {
            TributacaoEstadualReferencia = tributacaoEstadualReferencia;
        }
        public virtual void SetarEmpresaReferencia(string empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;
        }
        public virtual void SetarTributacaoFederal(string tributacaoFederalReferencia)
        {
            TributacaoFederalReferencia = tributacaoFederalReferencia;
        }
        public virtual void SetarTipoPrecoGuiaDaFarmacia(TipoPrecoGuiaDaFarmacia tipoPrecoGuiaDaFarmacia)
        {
            TipoPrecoGuiaDaFarmacia = tipoPrecoGuiaDaFarmacia;
        }
        /// <summary>
        /// The only setter that returns this, so creation can chain straight into the other calls.
        /// </summary>
        public virtual ProdutoGuiaDaFarmacia SetarProduto(Produto produto)
        {
            Produto = produto;

            return this;
        }
        #endregion
        public virtual string TributacaoEstadualReferencia { get; private set; }
        public virtual string TributacaoFederalReferencia { get; private set; }
        public virtual string EmpresaReferencia { get; private set; }
        public virtual TipoPrecoGuiaDaFarmacia TipoPrecoGuiaDaFarmacia { get; private set; }
        public virtual Preco Preco
        {
            get
            {
                // The sale price depends on which guide price type was set. If no type has been
                // set, the enum's default value is used.
                var precoVenda = Produto.ObterPrecoVenda(TipoPrecoGuiaDaFarmacia);

                // Cost is always zero. A zero sale price is replaced by 0.01, so a read of 0
                // becomes 0.01, while 12.50 stays 12.50.
                return FluentFactory<PrecoFactory>.Init()
                    .SetarPrecoCusto(FluentFactory<PrecoBaseFactory>.Init().SetarValor(decimal.Zero).Criar<Custo>())
                    .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init().SetarValor(precoVenda == decimal.Zero ? 0.01M : precoVenda).Criar<Venda>())
                    .Criar() as Preco;
            }
        }
        /// <summary>
        /// Builds an active, saleable, third-party-produced product with truncation rounding and
        /// item type 0. The guide's ID_PRODUTO becomes the guide code. The product's
        /// CLASSETERAPEUTICA fills the characteristic, while the therapeutic class is fixed to
        /// NaoInformado and prolonged use to Nulo. Price, stock, NCM and brand come from the
        /// members above, evaluated here.
        /// </summary>
        public virtual ProdutoServicoEmpresa Obter()
        {
            return FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                .SetarProdutoServico(FluentFactory<ProdutoServicoFactory>.Init()
                    .SetarAtivo(true)
                    .SetarRegistroMinisterioSaude(Produto.RegistroMinisterioSaude)
                    .SetarCodigoGuiaDaFarmacia(Produto.ID_PRODUTO)
                    .SetarPrecoMaximoConsumidor(Produto.ObterPrecoMaximoConsumidor(TipoPrecoGuiaDaFarmacia))
                    .SetarTipoMedicamento(Produto.TipoMedicamento.Codigo)
                    .SetarClasseTerapeutica(new NaoInformado().Codigo)
                    .SetarUsoProlongado(new Nulo().Codigo)
                    .SetarLaboratorio(Produto.Laboratorio)
                    .SetarPrincipioAtivo(Produto.PrincipioAtivo)
                    .SetarCodigoBarras(Produto.CodigoBarras)
                    .SetarMarca(Marca)
                    .SetarDescricao(Produto.Descricao)
                    .SetarCaracteristica(Produto.CLASSETERAPEUTICA)
                    .SetarIndicadorArredondamentoTruncamento(new Truncamento())
                    .SetarIndicadorProducaoPropriaTerceiro(new Terceiro())
                    .SetarTipoItem(0)
                    .SetarUnidadeMedida(UnidadeMedida)
                    .SetarUnidadeMedidaMedicamento(Produto.UnidadeMedidaMedicamento.Codigo)
                    .SetarTipoProdutoServico(TipoProdutoServico.Produto)
                    .Criar())
                .SetarTributacaoEstadualReferencia(TributacaoEstadualReferencia)
                .SetarEstoque(Estoque)
                .SetarEmpresaReferencia(EmpresaReferencia)
                .SetarNcmNbs(NCM)
                .SetarPreco(Preco)
                .SetarTributacaoFederalReferencia(TributacaoFederalReferencia)
                .SetarCodigoEspecificadorSubstituicaoTributaria(Produto.CEST)
                .SetarVendavel(vendavel: true)
                .Criar() as ProdutoEmpresa;
        }
    }
}
