/*
 * Represents a stock item included in a production order, and also acts as its own fluent builder.
 * Criar returns an empty instance, the Com methods fill its fields, and Build copies the
 * reference, description, unit, quantity and stock movement into a new instance through the
 * private constructor. The order, the quantities and the company product are not copied over.
 * After building, call ComOrdemProducao before CriarQuantidadesEfetivar, because each outgoing
 * quantity captures the order held at that moment. PreencherProdutosEmpresa attaches the matching
 * company product, which the internal code, stock and unit value properties read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    public class ItemEstoqueIncluidoOrdemProducao : IItemEstoqueOrdemProducao
    {
        /// <summary>
        /// Gives Criar an empty instance to act as the builder.
        /// </summary>
        private ItemEstoqueIncluidoOrdemProducao()
        {
        }

        private ItemEstoqueIncluidoOrdemProducao(EstoqueMovimentacao estoque, ObjectId produtoReferencia, string produtoDescricao, string unidadeMedida, decimal quantidade)
        {
            Estoque = estoque;
            ProdutoReferencia = produtoReferencia;
            ProdutoDescricao = produtoDescricao;
            UnidadeMedida = unidadeMedida;
            Quantidade = quantidade;
        }

        /// <summary>
        /// Outgoing quantities to apply, assigned only by CriarQuantidadesEfetivar and returned by
        /// ObterQuantidadesEfetivar.
        /// </summary>
        protected IEnumerable<EstoqueQuantidadeOrdemProducaoSaida> Quantidades { get; set; }
        protected OrdemProducao OrdemProducao { get; set; }
        private ProdutoEmpresa produtoEmpresa;

        #region create

        public static ItemEstoqueIncluidoOrdemProducao Criar()
        {
            return new ItemEstoqueIncluidoOrdemProducao();
        }

        public virtual ItemEstoqueIncluidoOrdemProducao ComEstoque(CadastrosAgg.ProdutosServicos.Estoques.Estoque estoque)
        {
            if (HelperObject.IsNull(estoque))
                return this;

            // A zero-quantity stock is skipped just like a null one, so any Estoque already set
            // stays unchanged.
            if (estoque.Quantidade == decimal.Zero)
                return this;

            Estoque = estoque.ObterEstoqueMovimentacao();
            return this;
        }

        public virtual ItemEstoqueIncluidoOrdemProducao ComProdutoReferencia(string produtoReferencia)
        {
            // The reference arrives as text and is parsed into an ObjectId, which is the key
            // PreencherProdutosEmpresa later matches against.
            ProdutoReferencia = HelperObjectId.TryParseReferencia(produtoReferencia);
            return this;
        }

        public virtual ItemEstoqueIncluidoOrdemProducao ComProdutoDescricao(string produtoDescricao)
        {
            ProdutoDescricao = produtoDescricao;
            return this;
        }

        public virtual ItemEstoqueIncluidoOrdemProducao ComUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
            return this;
        }

        public virtual ItemEstoqueIncluidoOrdemProducao ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        public virtual ItemEstoqueIncluidoOrdemProducao Build()
        {
            return new ItemEstoqueIncluidoOrdemProducao(Estoque, ProdutoReferencia, ProdutoDescricao, UnidadeMedida, Quantidade);
        }
        #endregion

        #region prop

        public virtual EstoqueMovimentacao Estoque { get; protected set; }
        public virtual ObjectId ProdutoReferencia { get; protected set; }
        /// <summary>
        /// Falls back to an empty string until PreencherProdutosEmpresa finds a matching company
        /// product.
        /// </summary>
        public virtual string CodigoInterno => ProdutoEmpresa?.Produto.CodigoInterno ?? string.Empty;
        public virtual string ProdutoDescricao { get; protected set; }
        public virtual string UnidadeMedida { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }

        public virtual CadastrosAgg.ProdutosServicos.Estoques.Estoque EstoqueProdutoEmpresa
        {
            get
            {
                // Stays null until a company product has been matched.
                if (ProdutoEmpresa == null)
                    return null;

                return ProdutoEmpresa.Estoque;
            }
        }

        public virtual ProdutoEmpresa ProdutoEmpresa => produtoEmpresa;

        public virtual string ToTextRelatorio => Estoque.ToTextRelatorio();

        /// <summary>
        /// Returns whatever CriarQuantidadesEfetivar last assigned, so that method must run before
        /// this one.
        /// </summary>
        public virtual IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar()
        {
            return Quantidades;
        }

        #endregion

        public virtual decimal ValorUnitario => ProdutoEmpresa.ValorCusto;

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.ProdutoDescricao, UnidadeMedida);
        }

        public virtual void CriarQuantidadesEfetivar()
        {
            // Each stock quantity becomes one outgoing order quantity. For example, a stock with
            // two quantity entries yields two EstoqueQuantidadeOrdemProducaoSaida objects that
            // share the current OrdemProducao. A null stock, or one whose quantities are null or
            // empty, yields an empty sequence.
            Quantidades = !HelperObject.IsNull(Estoque) && Estoque.Quantidades.ToListEmptyWhenNull().Any()
                ? Estoque.Quantidades.Select(a => new EstoqueQuantidadeOrdemProducaoSaida(a, OrdemProducao)).ToList()
                : Enumerable.Empty<EstoqueQuantidadeOrdemProducaoSaida>();
        }

        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            // Must be set before CriarQuantidadesEfetivar, since the quantities capture the order
            // when they are created.
            OrdemProducao = ordemProducao;
        }

        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoEmpresa> produtosEmpresa)
        {
            // Takes the first company product whose ProdutoServicoReferencia equals this item's
            // reference. If none matches, the field becomes null and any earlier match is cleared.
            produtoEmpresa = produtosEmpresa.FirstOrDefault(a => a.ProdutoServicoReferencia.Equals(ProdutoReferencia));
        }
    }
}
