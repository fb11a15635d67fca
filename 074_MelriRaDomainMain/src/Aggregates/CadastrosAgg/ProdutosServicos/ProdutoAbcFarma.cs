/*
 * Converts one ABC Farma product record (Produto) into a company-level medicine aggregate. Callers
 * first attach the record with SetarProduto, then supply the brand list, the NCM list with its
 * fallback, the unit of measure, the tax and company references and the price type. Obter then
 * reads all of this state and assembles a ProdutoServicoEmpresa through fluent factories. Marca,
 * Estoque and Preco are not stored: they are recomputed on every read, so they reflect whatever
 * was set last.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
    using MelriRa.Infrastructure.Crosscutting.Model.CodigosModalidadeDeterminacaoBaseIcmsSt;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamentoControlado;
    using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
    using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoAbcFarma.Classes;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoAbcFarma;


    public class ProdutoAbcFarma
    {
        #region Propriedades

        public virtual Produto Produto { get; set; }

        /// <summary>
        /// Held only for the Marca lookup, and null until SetarMarcas runs, so it must be set
        /// before Marca or Obter is used.
        /// </summary>
        private IEnumerable<Marca> _marcas;

        /// <summary>
        /// Returns the first brand whose DescricaoPesquisa equals Produto.MarcaPesquisa, or null
        /// when none matches. Both Produto and the brand list must already be set.
        /// </summary>
        public virtual Marca Marca => _marcas.FirstOrDefault(x => x.DescricaoPesquisa.Equals(Produto.MarcaPesquisa));

        public virtual NCMNBS NCM { get; private set; }

        public virtual UnidadeMedida UnidadeMedida { get; private set; }

        /// <summary>
        /// Each read builds a new stock object of type SemEstoque, so the generated product never
        /// carries a stock quantity.
        /// </summary>
        public virtual Estoque Estoque => FluentFactory<EstoqueFactory>.Init().SetarTipo(TipoEstoque.SemEstoque).Criar();

        public virtual string TributacaoEstadualReferencia { get; private set; }

        public virtual string TributacaoFederalReferencia { get; private set; }

        public virtual string EmpresaReferencia { get; private set; }

        public virtual TipoPrecoAbcFarma TipoPrecoAbcFarma { get; private set; }

        #endregion Propriedades

        #region Setters

        public virtual void SetarMarcas(IEnumerable<Marca> marcas)
        {
            _marcas = marcas;
        }

        /// <summary>
        /// Picks the first NCM whose Codigo equals Produto.NCMPesquisa and falls back to the ncmnbs
        /// argument when none matches. Produto must therefore be set before this call.
        /// </summary>
        public virtual void SetarNCMNBS(IEnumerable<NCMNBS> ncms, NCMNBS ncmnbs)
        {
            NCM = ncms.FirstOrDefault(x=>x.Codigo.Equals(Produto.NCMPesquisa) ) ?? ncmnbs;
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

        public virtual void SetarTipoPrecoAbcFarma(TipoPrecoAbcFarma tipoPrecoAbcFarma)
        {
            TipoPrecoAbcFarma = tipoPrecoAbcFarma;
        }

        /// <summary>
        /// Returns the same instance so the remaining setters can be chained after it.
        /// </summary>
        public virtual ProdutoAbcFarma SetarProduto(Produto produto)
        {
            Produto = produto;

            return this;
        }


        #endregion Setters

        #region Propriedades Read Only

        /// <summary>
        /// Rebuilt on each access from the current TipoPrecoAbcFarma, so changing the price type
        /// changes later reads.
        /// </summary>
        public virtual Preco Preco
        {
            get
            {
                var precoVenda = Produto.ObterPrecoVenda(TipoPrecoAbcFarma);

                // Cost is always zero. The sale price comes from Produto.ObterPrecoVenda for the
                // chosen price type, but a zero result is replaced by 0.01: for example, 0 becomes
                // 0.01 while 12.50 stays 12.50. Despite its name, the variable holds the whole
                // Preco, not just the cost.
                var precoCusto =
                    FluentFactory<PrecoFactory>.Init()
                        .SetarPrecoCusto(FluentFactory<PrecoBaseFactory>.Init().SetarValor(0).Criar<Custo>())
                        .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init()
                        .SetarValor((precoVenda == 0) ? 0.01M : precoVenda)
                        .Criar<Venda>())
                        .Criar();

                return precoCusto;
            }
        }

        #endregion Propriedades Read Only

        #region Outros Metodos

        /// <summary>
        /// The inner ProdutoServico is always active, typed as Medicamento with TipoItem 0,
        /// truncating and third-party produced. Its therapeutic class and prolonged-use codes are
        /// fixed defaults, and the product's own CLASSE_TERAPEUTICA goes into Caracteristica
        /// instead. The outer object adds the tax references, stock, NCM, price and CEST, and is
        /// marked sellable. Because of the `as ProdutoEmpresa` cast, the method returns null if the
        /// factory yields any other type.
        /// </summary>
        public virtual ProdutoServicoEmpresa Obter()
        {
            return FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                .SetarProdutoServico(FluentFactory<ProdutoServicoFactory>.Init()
                    .SetarAtivo(true)

                    .SetarRegistroMinisterioSaude(Produto.RegistroMinisterioSaude)

                    .SetarCodigoAbcFarma(Produto.ID_PRODUTO)

                    .SetarPrecoMaximoConsumidor(Produto.ObterPrecoMaximoConsumidor(TipoPrecoAbcFarma))

                    .SetarTipoMedicamento(Produto.TipoMedicamento.Codigo)

                    .SetarClasseTerapeutica(new MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas.NaoInformado().Codigo)

                    .SetarUsoProlongado(new MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado.Nulo().Codigo)

                    .SetarLaboratorio(Produto.Laboratorio)

                    .SetarPrincipioAtivo(Produto.PrincipioAtivo)

                    .SetarCodigoBarras(Produto.CodigoBarras)

                    .SetarMarca(Marca)

                    .SetarDescricao(Produto.Descricao)

                    .SetarCaracteristica(Produto.CLASSE_TERAPEUTICA)

                    .SetarIndicadorArredondamentoTruncamento(new Truncamento())

                    .SetarIndicadorProducaoPropriaTerceiro(new Terceiro())

                    .SetarTipoItem(0)

                    .SetarUnidadeMedida(UnidadeMedida)

                    .SetarUnidadeMedidaMedicamento(Produto.UnidadeMedidaMedicamento.Codigo)

                    .SetarTipoProdutoServico(TipoProdutoServico.Medicamento)

                    .Criar() as ProdutoServico
                    )
                 .SetarTributacaoEstadualReferencia(TributacaoEstadualReferencia)

                .SetarEstoque(Estoque)

                .SetarEmpresaReferencia(EmpresaReferencia)

                .SetarNcmNbs(NCM)

                .SetarPreco(Preco)

                .SetarTributacaoFederalReferencia(TributacaoFederalReferencia)

                .SetarCodigoEspecificadorSubstituicaoTributaria(Produto.CEST)

                .SetarVendavel(true)

                .Criar() as ProdutoEmpresa;
        }

        #endregion Outros Metodos
    }
}
