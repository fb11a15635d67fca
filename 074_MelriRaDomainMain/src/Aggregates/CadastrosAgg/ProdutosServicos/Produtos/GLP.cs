/*
 * Defines the GLP product entity, a kind of DerivadoPetroleo that adds three percentage values and
 * builds its proxy from the inherited product data plus these percentages. Each read of
 * ProdutoServicoProxy builds a new proxy through the fluent factory chain, and the constructor
 * runs MapearEF.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensUfCombustivel;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class GLP : DerivadoPetroleo
    {
        #region [ Propriedades ]

        /// <summary>
        /// Protected setters mean only this class or its subclasses can assign the percentages.
        /// </summary>
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualNacional { get; protected set; }
        public virtual decimal PercentualImportado { get; protected set; }

        /// <summary>
        /// UnidadeMedida and TipoProdutoAnp are read without null checks, so a null one makes this
        /// getter throw. The tributary unit and fuel origin may be null and then pass null to the
        /// factory.
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy => ProdutoServicoProxyFactory
            .Init()
            .SetarTipoProdutoServico(TipoProdutoServico.GLP)
            .SetarId(Id.ToString())
            .SetarCodigoInterno(CodigoInterno)
            .SetarCodigoBarras(CodigoBarras)
            .SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
            .SetarDescricao(Descricao)
            .SetarCodigoAnp(TipoProdutoAnp.Codigo)
            .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
            .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.UnidadeMedidaProxy)
            .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
            .SetarPercentualGlp(Percentual)
            .SetarPercentualGlpNacional(PercentualNacional)
            .SetarPercentualGlpImportado(PercentualImportado)
            .SetarObservacao(Observacao)
            .SetarOrigemUfCombustivel(OrigemUfCombustivel?.OrigemUfCombustivelProxy)
            .SetarCodigoCartaoCombustivel(CodigoCartaoCombustivel)
            .Criar();

        #endregion



        #region [ Construtores ]

        public GLP()
        {
            // Every instance created through this parameterless constructor runs MapearEF.
            MapearEF();
        }

        #endregion
    }
}
