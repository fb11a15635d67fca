/*
 * Represents one stock position as a movement: a total quantity plus its list of EstoqueQuantidade
 * entries, built from an Estoque and optionally passed through a conversion factor. Reservation
 * objects are produced from the entries, and new instances are derived by merging other movements
 * or entries, keeping the original Id and composition quantity. Mongo persists the quantity as a
 * double.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao
{
    public class EstoqueMovimentacao
    {
        public EstoqueMovimentacao(Estoque estoque, FatorConversao fatorConversao,
            decimal quantidadeParaMontarComposicao)
        {
            QuantidadeParaMontarComposicao = quantidadeParaMontarComposicao;

            // With a factor, the stock quantity is converted through Calcular, passing 3;
            // otherwise it is copied unchanged.
            if (fatorConversao.IsNotNull())
                Quantidade = fatorConversao.Calcular(estoque.Quantidade, 3);
            else
                Quantidade = estoque.Quantidade;

            Id = estoque.Id;

            // A zero or negative quantity leaves Quantidades unset (null), so no entry is created.
            if(Quantidade <= 0)
                return;

            // A positive quantity produces a single entry for the full amount, tied to the stock's
            // Id.
            Quantidades = new List<EstoqueQuantidade>()
            {
                new EstoqueQuantidade(Quantidade, Id, Id,new ObjectId())
            };
        }

        protected EstoqueMovimentacao(decimal quantidadeParaMontarComposicao, decimal quantidade, IEnumerable<EstoqueQuantidade> quantidades,ObjectId id)
        {
            QuantidadeParaMontarComposicao = quantidadeParaMontarComposicao;
            Quantidade = quantidade;
            Quantidades = quantidades;
            Id = id;
        }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public EstoqueMovimentacao()
        {
        }

        public virtual decimal QuantidadeParaMontarComposicao { get; protected set; }

        [BsonIgnore]
        public virtual decimal Quantidade { get; protected set; }

        /// <summary>
        /// Mongo stores this double under the element name Quantidade, since the decimal property
        /// is ignored. The setter writes the decimal back on load.
        /// </summary>
        [BsonElement("Quantidade")]
        public virtual double QuantidadeMongo
        {
            get => (double)Quantidade;
            set => Quantidade = (decimal)value;
        }

        public virtual ObjectId Id { get; protected set; }

        public virtual IEnumerable<EstoqueQuantidade> Quantidades { get; protected set; }

        public virtual void Efetivar()
        {
        }

        public virtual IEnumerable<EstoqueQuantidadeReserva> IncrementarQuantidadesReservadas(Movimentacao movimentacao,IItemDocumentoAuxiliarProduto item)
        {
            // Select is lazy, so each enumeration of the result builds new reservation objects.
            return Quantidades.Select(x => new EstoqueQuantidadeReserva(x,movimentacao,item));
        }

        public virtual IEnumerable<EstoqueQuantidadeReserva> DecrementarQuantidadesReservadas(Movimentacao movimentacao, IItemDocumentoAuxiliarProduto item)
        {
            return Quantidades.Select(x => new EstoqueQuantidadeReserva(x, movimentacao, item).Decrementar());
        }

        public static void ResetarEstoque(ObjectId id)
        {
            DomainEvent.Raise(new ResetouEstoqueMovimentacaoEvent(id));
        }

        public virtual EstoqueMovimentacao Criar(IEnumerable<EstoqueMovimentacao> estoques)
        {
            // Sums the given movements and flattens their entries, for example 2 and 3 giving 5,
            // while keeping this instance's Id and composition quantity.
            return new EstoqueMovimentacao(this.QuantidadeParaMontarComposicao, estoques.Sum(x => x.Quantidade),
                estoques.SelectMany(x => x.Quantidades), this.Id);
        }

        internal virtual EstoqueMovimentacao Criar(IEnumerable<EstoqueQuantidade> estoqueQuantidades)
        {
            return new EstoqueMovimentacao(this.QuantidadeParaMontarComposicao, estoqueQuantidades.Sum(x => x.Quantidade), estoqueQuantidades, this.Id);
        }

        public virtual void SetarQuantidades(IEnumerable<EstoqueQuantidade> quantidades, IEnumerable<IItemEstoque> itens, decimal quantidadeAtualizada)
        {
            this.Quantidade = quantidadeAtualizada;
            this.Quantidades = quantidades;

            // The items are passed on only when To yields an EstoqueBaseMovimentacao.
            this.To<EstoqueBaseMovimentacao>()
                ?.SetarItens(itens);
        }

        public virtual EstoqueMovimentacao Adicionar(IEnumerable<EstoqueQuantidade> estoqueQuantidades)
        {
            // The incoming entries come first, followed by this instance's own. Criar then
            // recomputes the total from the merged list, for example 4 plus 6 giving 10, without
            // assigning this instance's fields.
            var quantidades = estoqueQuantidades.ToListEmptyWhenNull();

            quantidades.AddRange(this.Quantidades);

            return this.Criar(quantidades);
        }
    }
}
