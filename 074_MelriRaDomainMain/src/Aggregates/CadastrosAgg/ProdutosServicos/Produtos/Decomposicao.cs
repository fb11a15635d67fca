/*
 * Models a product made of percentage components. Decomposicao extends Produto, passes every
 * descriptive, fiscal and unit field unchanged to the base constructor, and adds only a
 * Componentes collection. The full constructor requires at least one component. The parameterless
 * constructor leaves Componentes unassigned, so the members that enumerate it depend on it having
 * been populated. ComponentesHistorico and ProdutoServicoProxy are worked out from the current
 * state on every read rather than stored. SetarProdutosServicosEmpresa passes a company-level
 * product list to every component, and DecomposicaoEmpresa reaches it through its own
 * SetarProdutoServicoEmpresa.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos {
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using Domain.Main.Aggregates.CadastrosAgg.Marcas;
    using Domain.Main.Aggregates.CadastrosAgg.Linhas;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
    using Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
    using Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
    using Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
    using Application.Main.Dto.Dto.Enum;
    using Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
    using Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Model.ProdutosServicos;
    using Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
    using Infrastructure.Crosscutting.Helper;
    using IntervalosValidade;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    /// <summary>
    /// Decomposição
    /// </summary>
    public class Decomposicao : Produto {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="pesoLiquido"></param>
        /// <param name="pesoBruto"></param>
        /// <param name="pesavel"></param>
        /// <param name="intervaloValidade"></param>
        /// <param name="marca"></param>
        /// <param name="codigoBarras"></param>
        /// <param name="codigoBarrasTributavel"></param>
        /// <param name="imagem"></param>
        /// <param name="codigoFabricante"></param>
        /// <param name="linha"></param>
        /// <param name="codigoInterno"></param>
        /// <param name="descricao"></param>
        /// <param name="caracteristica"></param>
        /// <param name="codigoContabil"></param>
        /// <param name="generoItem"></param>
        /// <param name="indicadorArredondamentoTruncamento"></param>
        /// <param name="indicadorProducaoPropriaTerceiro"></param>
        /// <param name="observacao"></param>
        /// <param name="diasPrimeiroContatoPosVenda"></param>
        /// <param name="percentualCashback"></param>
        /// <param name="tipoItem"></param>
        /// <param name="unidadeMedida"></param>
        /// <param name="unidadeMedidaTributavel"></param>
        /// <param name="fatorUnidadeMedidaTributavel"></param>
        /// <param name="camposPersonalizados"></param>
        /// <param name="subGrupoReferencia"></param>
        /// <param name="ativo"></param>
        /// <param name="codigoIMendes"></param>
        /// <param name="descricaoIMendes"></param>
        /// <param name="refeicao"></param>
        /// <param name="codigoBarrasArtificial"></param>
        /// <param name="versao"></param>
        /// <param name="inativarSaneamento"></param>
        /// <param name="inativarSaneamentoAutomatizado"></param>
        /// <param name="codigosBarrasAlternativos"></param>
        /// <param name="fatoresConversaoSaida"></param>
        /// <param name="informacaoNutricionalReferencia"></param>
        /// <param name="informacaoExtraReferencia"></param>
        /// <param name="link"></param>
        /// <param name="precoUnitarioApresentacao"></param>
        /// <param name="quantidadeUnidadeFarmacotecnica"></param>
        /// <param name="unidadeFarmacotecnica"></param>
        /// <param name="codigoContabilEntrada"></param>
        /// <param name="id"></param>
        /// <param name="componentes"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Decomposicao(IEnumerable<ComponentePercentual> componentes,
                            string codigoBarras,
                            string codigoBarrasTributavel,
                            byte[] imagem,
                            decimal pesoLiquido,
                            decimal pesoBruto,
                            bool pesavel,
                            IntervaloValidade intervaloValidade,
                            Marca marca,
                            string codigoFabricante,
                            Linha linha,
                            string codigoInterno,
                            string descricao,
                            string caracteristica,
                            string codigoContabil,
                            string codigoContabilEntrada,
                            GeneroItem generoItem,
                            IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento,
                            IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro,
                            string observacao,
                            int diasPrimeiroContatoPosVenda,
                            decimal percentualCashback,
                            TipoItem tipoItem,
                            UnidadeMedida unidadeMedida,
                            UnidadeMedida unidadeMedidaTributavel,
                            decimal fatorUnidadeMedidaTributavel,
                            ObjectId subGrupoReferencia,
                            string codigoIMendes,
                            string descricaoIMendes,
                            bool refeicao,
                            bool codigoBarrasArtificial,
                            bool inativarSaneamento,
                            bool inativarSaneamentoAutomatizado,
                            IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos,
                            IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida,
                            ObjectId informacaoNutricionalReferencia,
                            ObjectId informacaoExtraReferencia,
                            string link,
                            decimal precoUnitarioApresentacao,
                            decimal quantidadeUnidadeFarmacotecnica,
                            UnidadeFarmacotecnica unidadeFarmacotecnica,
                            IEnumerable<ICampoPersonalizado> camposPersonalizados = null,
                            bool ativo = true,
                            System.TimeSpan versao = default(System.TimeSpan),
                            ObjectId id = default(ObjectId))
            : base(codigoBarras,
                codigoBarrasTributavel,
                imagem,
                pesoLiquido,
                pesoBruto,
                pesavel,
                intervaloValidade,
                marca,
                codigoFabricante,
                linha,
                codigoInterno,
                descricao,
                caracteristica,
                codigoContabil,
                codigoContabilEntrada,
                generoItem,
                indicadorArredondamentoTruncamento,
                indicadorProducaoPropriaTerceiro,
                observacao,
                diasPrimeiroContatoPosVenda,
                percentualCashback,
                tipoItem,
                unidadeMedida,
                unidadeMedidaTributavel,
                fatorUnidadeMedidaTributavel,
                subGrupoReferencia,
                codigoIMendes,
                descricaoIMendes,
                refeicao,
                codigoBarrasArtificial,
                inativarSaneamento,
                inativarSaneamentoAutomatizado,
                codigosBarrasAlternativos,
                fatoresConversaoSaida,
                informacaoNutricionalReferencia,
                informacaoExtraReferencia,
                link,
                precoUnitarioApresentacao,
                quantidadeUnidadeFarmacotecnica,
                unidadeFarmacotecnica,
                camposPersonalizados,
                ativo,
                versao,
                id) {
            // Materializes the incoming sequence once with ToListEmptyWhenNull, so the emptiness
            // check below and the stored Componentes use the same result rather than enumerating
            // the argument twice.
            var _componentes = componentes.ToListEmptyWhenNull();
            // The assertion receives !Any(), so it trips when there are no components. The message
            // fills the exception_Invalido resource with "Componentes" and GetType().Name, which
            // is the runtime type, so a derived type would report its own name. This runs after
            // the base constructor, so Produto's own checks have already executed by the time an
            // empty list is rejected.
            AssertionConcern.AssertArgumentFalse(!_componentes.Any(),
                string.Format(Domain.Main.Resources.Messages.exception_Invalido, "Componentes", GetType().Name));
            // This is the only assignment in the class. An object built through the parameterless
            // constructor needs Componentes populated through the protected setter before
            // ComponentesHistorico or SetarProdutosServicosEmpresa are used.
            Componentes = _componentes;
        }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Decomposicao() {
        }

        #region Propriedades
        /// <summary>
        /// Percentage components of the decomposition. The setter is protected, so outside the
        /// class hierarchy the collection cannot be replaced once built, and virtual lets derived
        /// types override it.
        /// </summary>
        public virtual IEnumerable<ComponentePercentual> Componentes { get; protected set; }

        /// <summary>
        /// Histórico dos componentes desta decomposição
        /// </summary>
        public virtual IEnumerable<ComponenteHistorico> ComponentesHistorico {
            get {
                // Projects each component's ComponenteHistorico on every read, so the result
                // always follows the current Componentes and is never cached. With three
                // components it yields three entries in the same order as Componentes.
                return Componentes.Select(x => x.ComponenteHistorico).ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Describes this item to other parts of the system as TipoProdutoServico.Decomposicao,
        /// copying its identifiers, barcodes, description, units, tax factor and observation from
        /// the current state.
        /// </summary>
        public override Infrastructure.Crosscutting.Model.ProdutosServicos.IProdutoServicoProxy ProdutoServicoProxy {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // The whole factory chain runs on every read, so the proxy reflects the values at
                // the time of access. UnidadeMedida is dereferenced directly and must be set.
                // UnidadeMedidaTributavel is optional: the null-conditional passes a null proxy
                // when it is absent. Id is passed as its string form, the 24 hex digits of the
                // ObjectId.
                return MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos.ProdutoServicoProxyFactory>.Init()
                    .SetarTipoProdutoServico(TipoProdutoServico.Decomposicao)
                    .SetarId(this.Id.ToString())
                    .SetarCodigoInterno(this.CodigoInterno)
                    .SetarCodigoBarras(this.CodigoBarras)
                    .SetarCodigoBarrasTributavel(this.CodigoBarrasTributavel)
                    .SetarDescricao(this.Descricao)
                    .SetarUnidadeMedida(this.UnidadeMedida.UnidadeMedidaProxy)
                    .SetarUnidadeMedidaTributavel(this.UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                    .SetarFatorUnidadeMedidaTributavel(this.FatorUnidadeMedidaTributavel)
                    .SetarObservacao(this.Observacao)
                    .Criar();


            }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Setar Produtos Empresa
        /// </summary>
        /// <param name="produtosEmpresa"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarProdutosServicosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa) {
            // Passes the same, unfiltered collection to every component in Componentes order. With
            // no components the loop does nothing.
            foreach(var i in Componentes) {
                i.SetarProdutosServicosEmpresa(produtosEmpresa);
            }
        }

        #endregion
    }
}
