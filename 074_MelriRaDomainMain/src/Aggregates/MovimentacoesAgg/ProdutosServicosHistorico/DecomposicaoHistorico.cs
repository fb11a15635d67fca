/*
 * Keeps a historical snapshot of a product that breaks down into components. DecomposicaoHistorico
 * adds a list of ComponenteHistorico entries to everything ProdutoHistorico already holds. Its
 * full constructor passes every product field to the base class and then requires at least one
 * component. The parameterless constructor leaves Componentes unset. Each component is built
 * fluently: Criar returns a blank instance, and the Com methods set its product reference, stock
 * reference and percentage on that same instance and return it, so the calls can be chained in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class DecomposicaoHistorico : ProdutoHistorico
    {
        #region Propriedades

        /// <summary>
        /// The full constructor sets this to the list it checked. After the parameterless
        /// constructor it stays at its default unless a subclass assigns it.
        /// </summary>
        public virtual IEnumerable<ComponenteHistorico> Componentes { get; protected set; }

        #endregion

        public DecomposicaoHistorico(Localizacao localizacao,
                                     IEnumerable<ComponenteHistorico> componentes,
                                     ObjectId produtoServicoReferencia,
                                     string codigoInterno,
                                     string descricao,
                                     UnidadeMedidaHistorico unidadeMedida,
                                     UnidadeMedidaHistorico unidadeMedidaTributavel,
                                     decimal fatorUnidadeMedidaTributavel,
                                     string codigoBarras,
                                     string codigoBarrasTributavel,
                                     decimal percentualComissao,
                                     decimal percentualCashback,
                                     IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento,
                                     IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro,
                                     string codigoContabil,
                                     string codigoContabilEntrada,
                                     TipoProdutoServico tipoProdutoServico,
                                     string observacao,
                                     Marca marca,
                                     string vasilhameReferencia)
            : base(localizacao,
                   produtoServicoReferencia,
                   codigoInterno,
                   descricao,
                   unidadeMedida,
                   unidadeMedidaTributavel,
                   fatorUnidadeMedidaTributavel,
                   codigoBarras,
                   codigoBarrasTributavel,
                   percentualComissao,
                   percentualCashback,
                   indicadorArredondamentoTruncamento,
                   indicadorProducaoPropriaTerceiro,
                   codigoContabil,
                   codigoContabilEntrada,
                   tipoProdutoServico,
                   observacao,
                   marca,
                   vasilhameReferencia)
        {
            // Converting once lets the Any check and the stored property see the same items,
            // without enumerating the caller's sequence a second time.
            var componentesList = componentes.ToListEmptyWhenNull();
            // Rejects a decomposition with zero components. The message fills
            // Messages.exception_Invalido with "Componentes" and GetType().Name, so a subclass
            // reports its own type name.
            AssertionConcern.AssertArgumentTrue(componentesList.Any(), string.Format(Messages.exception_Invalido, "Componentes", GetType().Name));

            Componentes = componentesList;
        }

        /// <summary>
        /// Sets nothing, so the rule of at least one component is only checked by the full
        /// constructor.
        /// </summary>
        public DecomposicaoHistorico() { }
    }

    /// <summary>
    /// One part of a decomposition: the product it refers to, the stock it refers to and its
    /// percentage.
    /// </summary>
    public class ComponenteHistorico
    {
        /// <summary>
        /// Private, so code outside the class has to start from Criar.
        /// </summary>
        private ComponenteHistorico()
        {
        }

        public virtual ObjectId ProdutoReferencia { get; protected set; }

        public virtual ObjectId EstoqueReferencia { get; protected set; }

        public virtual decimal Percentual { get; protected set; }

        /// <summary>
        /// Returns an instance with both references at the default ObjectId and Percentual at zero
        /// until the Com methods set them.
        /// </summary>
        public static ComponenteHistorico Criar()
        {
            return new ComponenteHistorico();
        }

        /// <summary>
        /// Changes and returns this same instance. For example,
        /// Criar().ComProdutoReferencia(p).ComPercentual(40m) builds one object, and a second call
        /// to the same setter overwrites the earlier value.
        /// </summary>
        public virtual ComponenteHistorico ComProdutoReferencia(ObjectId produtoReferencia)
        {
            ProdutoReferencia = produtoReferencia;
            return this;
        }

        public virtual ComponenteHistorico ComEstoqueReferencia(ObjectId estoqueReferencia)
        {
            EstoqueReferencia = estoqueReferencia;
            return this;
        }

        /// <summary>
        /// No range check is done, so any decimal, including a negative one or one above 100, is
        /// stored as given.
        /// </summary>
        public virtual ComponenteHistorico ComPercentual(decimal percentual)
        {
            Percentual = percentual;
            return this;
        }
    }
}
