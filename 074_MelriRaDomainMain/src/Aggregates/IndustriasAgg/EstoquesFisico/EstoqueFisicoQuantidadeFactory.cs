/*
 * Fluent builder for EstoqueFisicoQuantidade: each Setar method stores one value and returns the
 * same factory for chaining. Criar passes the stored values, plus the base factory's Id, to the
 * entity constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public class EstoqueFisicoQuantidadeFactory : EntityBaseFactory<EstoqueFisicoQuantidadeFactory>
    {
        /// <summary>
        /// Fields left unset keep their defaults, so Criar then passes a null Estoque or
        /// default(ObjectId) references without complaint.
        /// </summary>
        private Estoque Estoque;
        private ObjectId EstoqueFisicoReferencia;
        private ObjectId ProdutoReferencia;

        public virtual EstoqueFisicoQuantidadeFactory SetarProdutoReferencia(ObjectId produtoReferencia)
        {
            ProdutoReferencia = produtoReferencia;
            return this;
        }

        public virtual EstoqueFisicoQuantidadeFactory SetarEstoqueFisicoReferencia(ObjectId estoqueFisicoReferencia)
        {
            EstoqueFisicoReferencia = estoqueFisicoReferencia;
            return this;
        }

        public virtual EstoqueFisicoQuantidadeFactory SetarEstoque(Estoque estoque)
        {
            Estoque = estoque;
            return this;
        }

        /// <summary>
        /// Each call builds a new entity from the current field values. The factory is not cleared,
        /// so repeated calls reuse the same settings.
        /// </summary>
        public virtual EstoqueFisicoQuantidade Criar()
        {
            return new EstoqueFisicoQuantidade(EstoqueFisicoReferencia, ProdutoReferencia, Estoque, Id);
        }
    }
}
