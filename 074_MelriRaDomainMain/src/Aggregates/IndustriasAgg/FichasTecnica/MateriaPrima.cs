/*
 * Models one raw-material line of a technical sheet, built fluently and then checked when built.
 * Criar gives an empty instance, the Com* methods set fields and return it, and Build copies the
 * values into a new instance through the checking constructor. ComOrdemProducao and
 * PreencherProdutosEmpresa attach a production order and the matching company product, and the
 * derived quantities, stock and follow-up order creation read from those two links. Quantidade is
 * stored in MongoDB as a double under the element name "Quantidade".
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica
{
    public partial class MateriaPrima
    {
        public virtual ObjectId ProdutoReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual string UnidadeMedida { get; protected set; }
        /// <summary>
        /// Kept out of BSON so that QuantidadeMongo alone carries the value in storage;
        /// deserialization writes back into this property through that setter.
        /// </summary>
        [BsonIgnore]
        public virtual decimal Quantidade { get; protected set; }
        [BsonElement("Quantidade")]
        public virtual double QuantidadeMongo { get { return (double)Quantidade; } set { Quantidade = (decimal)value; } }
        public virtual decimal PrecoCusto { get; protected set; }
        public virtual decimal PercentualPerda { get; protected set; }
        public virtual TipoProdutoServico Tipo { get; protected set; }
        /// <summary>
        /// Multiplies the per-unit quantity by the unit cost, with a fixed precision of 4 passed to
        /// Arredondar; ObterTotalPrecoCusto does the same with a caller-chosen precision.
        /// </summary>
        public virtual decimal Total { get { return (Quantidade * PrecoCusto).Arredondar(4); } }

        public virtual decimal ObterTotalPrecoCusto(int decimais)
        {
            return (Quantidade * PrecoCusto).Arredondar(decimais);
        }

        public virtual bool MostrarQuantidadeEmHora { get; protected set; }

        /// <summary>
        /// Set only by ComOrdemProducao; QuantidadeOrdemProducao, ObterQuantidadeProducao and
        /// CriarOrdemProducao read it.
        /// </summary>
        private OrdemProducao OrdemProducao;
        /// <summary>
        /// Set only by PreencherProdutosEmpresa, and null until then, so EstoqueProdutoEmpresa,
        /// Produto and CriarOrdemProducao give null until it has been filled.
        /// </summary>
        private ProdutoServicoEmpresa ProdutoServicoEmpresaMateriaPrima;

        private MateriaPrima()
        {
            Guard();
        }

        /// <summary>
        /// Every Build passes through here. It rejects a default or empty product reference and any
        /// quantity of zero or less, while the Com* setters themselves accept any value.
        /// </summary>
        private MateriaPrima(
            ObjectId produtoReferencia,
            string descricao,
            string observacao,
            string unidadeMedida,
            decimal quantidade,
            decimal precoCusto,
            decimal percentualPerda,
            TipoProdutoServico tipo,
            bool mostrarQuantidadeEmHora)
        {
            Guard();
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoReferencia), string.Format(Messages.exception_Invalido, "ProdutoReferencia", GetType().Name));
            ProdutoReferencia = produtoReferencia;
            Descricao = descricao;
            Observacao = observacao;
            UnidadeMedida = unidadeMedida;
            AssertionConcern.AssertArgumentFalse(quantidade <= decimal.Zero, string.Format(Messages.exception_Invalido, "Quantidade", GetType().Name));
            Quantidade = quantidade;
            PrecoCusto = precoCusto;
            PercentualPerda = percentualPerda;
            Tipo = tipo;
            MostrarQuantidadeEmHora = mostrarQuantidadeEmHora;
        }

        /// <summary>
        /// Unlike the other Com* setters, this returns the result of Build, so the caller gets a
        /// new, checked instance rather than this one.
        /// </summary>
        public virtual MateriaPrima ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        /// <summary>
        /// The text is parsed by HelperObjectId.TryParseReferencia, and Build later rejects the
        /// reference if the result is default or empty.
        /// </summary>
        public virtual MateriaPrima ComProdutoReferencia(string produtoReferencia)
        {
            ProdutoReferencia = HelperObjectId.TryParseReferencia(produtoReferencia);
            return this;
        }

        public virtual MateriaPrima ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual MateriaPrima ComUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
            return this;
        }

        public virtual MateriaPrima ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        public virtual MateriaPrima ComPrecoCusto(decimal precoCusto)
        {
            PrecoCusto = precoCusto;
            return this;
        }

        public virtual MateriaPrima ComPercentualPerda(decimal percentualPerda)
        {
            PercentualPerda = percentualPerda;
            return this;
        }

        public virtual MateriaPrima ComTipo(TipoProdutoServico tipo)
        {
            Tipo = tipo;
            return this;
        }

        public virtual MateriaPrima ComMostrarQuantidadeEmHora(bool mostrarQuantidadeEmHora)
        {
            MostrarQuantidadeEmHora = mostrarQuantidadeEmHora;
            return this;
        }

        public static MateriaPrima Criar()
        {
            return new MateriaPrima();
        }

        /// <summary>
        /// Creates a separate object, so any order or company product attached to this builder is
        /// not carried over to it.
        /// </summary>
        public virtual MateriaPrima Build()
        {
            return new MateriaPrima(ProdutoReferencia, Descricao, Observacao, UnidadeMedida, Quantidade, PrecoCusto, PercentualPerda, Tipo, MostrarQuantidadeEmHora);
        }

        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            OrdemProducao = ordemProducao;
        }

        /// <summary>
        /// Looks up the company product whose reference matches this material and reserves
        /// Quantidade times the order quantity against its stock reference. For example, 2 per unit
        /// on an order of 5 reserves 10. Expects ComOrdemProducao to have been called first.
        /// </summary>
        public virtual CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeReservaProducao ObterQuantidadeProducao(IEnumerable<ProdutoEmpresa> produtosEmpresa)
        {
            return new CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeReservaProducao(produtosEmpresa.FirstOrDefault(a => a.ProdutoServicoReferencia == ProdutoReferencia).EstoqueReferencia, Quantidade * OrdemProducao.Quantidade, OrdemProducao);
        }

        public virtual CadastrosAgg.ProdutosServicos.Estoques.Estoque EstoqueProdutoEmpresa
        {
            get
            {
                if (ProdutoServicoEmpresaMateriaPrima == null)
                {
                    return null;
                }

                // Reads stock only when the attached company item converts to a ProdutoEmpresa,
                // and returns null otherwise.
                var produto = ProdutoServicoEmpresaMateriaPrima.To<ProdutoEmpresa>();

                if (produto == null)
                {
                    return null;
                }

                return produto.Estoque;
            }
        }

        public virtual decimal QuantidadeOrdemProducao
        {
            get
            {
                if (OrdemProducao == null)
                {
                    return decimal.Zero;
                }

                return OrdemProducao.Quantidade;
            }
        }

        /// <summary>
        /// Amount needed for the whole order: order quantity times per-unit quantity. For example,
        /// 3 × 2.5 gives 7.5, and the result is 0 when no order is attached.
        /// </summary>
        public virtual decimal QuantidadeNecessaria
        {
            get { return QuantidadeOrdemProducao * Quantidade; }
        }

        /// <summary>
        /// Uses the stock balance of the attached company product, or 0 when there is no product or
        /// no stock.
        /// </summary>
        public virtual decimal QuantidadeDisponivel
        {
            get
            {
                if (EstoqueProdutoEmpresa == null)
                {
                    return decimal.Zero;
                }

                return EstoqueProdutoEmpresa.QuantidadeSaldo;
            }
        }

        /// <summary>
        /// Items whose unit is "H" never report a shortfall. For other units the shortfall is
        /// needed minus available when stock is short. For example, needing 10 with 4 available
        /// gives (4 − 10) × −1 = 6, and having enough gives 0.
        /// </summary>
        public virtual decimal QuantidadeFalta
        {
            get
            {
                if (UnidadeMedida != "H")
                {
                    if (QuantidadeDisponivel < QuantidadeNecessaria)
                    {
                        return (QuantidadeDisponivel - QuantidadeNecessaria) * new decimal(-1);
                    }

                    return decimal.Zero;
                }

                return decimal.Zero;
            }
        }

        /// <summary>
        /// Counts the whole order units that stock can cover, treating a non-positive per-unit
        /// quantity as 1 so the division cannot be by zero. For example, 25 available at 4 per unit
        /// gives floor(6.25) = 6.
        /// </summary>
        public virtual decimal QuantidadePossivelProduzir
        {
            get
            {
                return Math.Floor(QuantidadeDisponivel / (Quantidade <= decimal.Zero ? decimal.One : Quantidade));
            }
        }

        public virtual Produto Produto
        {
            get
            {
                if (ProdutoServicoEmpresaMateriaPrima == null)
                {
                    return null;
                }

                var produto = ProdutoServicoEmpresaMateriaPrima.To<ProdutoEmpresa>();

                if (produto == null)
                {
                    return null;
                }

                return produto.Produto;
            }
        }

        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa
        {
            get
            {
                return ProdutoServicoEmpresaMateriaPrima;
            }
        }

        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Picks the first company item whose reference equals this material's reference, or
            // null when none matches.
            ProdutoServicoEmpresaMateriaPrima = produtosServicosEmpresa.FirstOrDefault(a => a.ProdutoServicoReferencia.Equals(ProdutoReferencia));
        }

        /// <summary>
        /// Creates a linked production order only when the attached company item is a
        /// ProdutoProduzidoEmpresa, and returns null for anything else. The order number comes from
        /// the callback, keyed by that item's company reference.
        /// </summary>
        public virtual OrdemProducao CriarOrdemProducao(Func<ObjectId, long> obterNumeroOrdemProducao)
        {
            var produtoProduzidoEmpresa = ProdutoServicoEmpresaMateriaPrima as ProdutoProduzidoEmpresa;

            if (produtoProduzidoEmpresa.IsNull())
            {
                return null;
            }

            var numero = obterNumeroOrdemProducao.Invoke(produtoProduzidoEmpresa.EmpresaReferencia);

            // The new order produces this material in QuantidadeNecessaria units using the item's
            // technical sheet. Its description cites the current order's number, and the user name
            // is taken from the last entry in the current order's history.
            var ordemProducao = FluentFactory<OrdemProducaoFactory>.Init()
                                            .SetarNumero(numero)
                                            .SetarDataHoraEmissao(DateTime.Now)
                                            .SetarDescricao("Ordem de produção vinculada nº: " + OrdemProducao.Numero)
                                            .SetarFichaTecnica(produtoProduzidoEmpresa.FichaTecnica)
                                            .SetarQuantidade(QuantidadeNecessaria)
                                            .SetarProdutoProduzidoReferencia(ProdutoReferencia.ToString())
                                            .SetarProdutoProduzidoDescricao(Descricao)
                                            .SetarEmpresaReferencia(produtoProduzidoEmpresa.EmpresaReferencia.ToString())
                                            .SetarNomeUsuario(OrdemProducao.Historicos.LastOrDefault().NomeUsuario)
                                            .Criar();

            // Flags the generated order with SetarNaoPodeDesmontar before it is returned.
            ordemProducao.SetarNaoPodeDesmontar();

            return ordemProducao;
        }
    }
}
