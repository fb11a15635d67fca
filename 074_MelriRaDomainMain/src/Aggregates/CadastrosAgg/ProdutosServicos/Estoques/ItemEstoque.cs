/*
 * Models a stock item whose on-hand quantity is the sum of its EstoqueQuantidade entries and whose
 * reserved quantity is the sum of its reservation entries, with the balance being the difference.
 * The protected constructor creates both lists, or the Processar overloads replace them, keeping
 * only entries whose EstoqueReferencia equals this item's Id. Subclasses supply Criar and the
 * additional product information.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public abstract class ItemEstoque : EntityBase, IItemEstoque
    {
        protected List<EstoqueQuantidade> _quantidades;        
        protected List<EstoqueQuantidadeReserva> _quantidadesReservada;

        public virtual ObjectId EstoqueReferenciaParent { get; protected set; }

        /// <summary>
        /// A null list, as left by the parameterless constructor, sums to zero instead of throwing.
        /// </summary>
        public virtual decimal Quantidade => _quantidades?.Sum(x => x.Quantidade) ?? decimal.Zero;
        public virtual decimal QuantidadeReservada => _quantidadesReservada?.Sum(x => x.Quantidade) ?? decimal.Zero;
        /// <summary>
        /// For example, entries of 6 and 4 with one reservation of 3 give 10 - 3 = 7.
        /// </summary>
        public virtual decimal QuantidadeSaldo => Quantidade - QuantidadeReservada;
        public virtual IEnumerable<EstoqueQuantidade> Quantidades => _quantidades;
        public virtual IEnumerable<EstoqueQuantidadeReserva> QuantidadesReservada => _quantidadesReservada;

        public abstract IItemEstoque Criar<T>(T value);
        public abstract string ObterInformacoesAdicionaisProduto();

        public ItemEstoque()
        {
        }

        protected ItemEstoque(decimal quantidade, ObjectId id = new ObjectId()) : base(id)
        {
            _quantidades = new List<EstoqueQuantidade>();
            _quantidadesReservada = new List<EstoqueQuantidadeReserva>();

            // A zero starting quantity adds no entry, so the item starts with an empty list.
            if (quantidade != decimal.Zero)
                _quantidades.Add(new EstoqueQuantidade(quantidade, Id, Id));
        }

        public virtual IItemEstoque SetarReferenciaParent(ObjectId estoqueReferenciaParent)
        {
            EstoqueReferenciaParent = estoqueReferenciaParent;
            // Each entry's result is cast back and collected into a new list, which replaces the
            // old one.
            _quantidades = _quantidades.Select(x => (EstoqueQuantidade)x.SetarReferenciaParent(EstoqueReferenciaParent)).ToListEmptyWhenNull();
            return this;
        }

        public virtual void DecrementarQuantidade(decimal quantidade)
        {
            // The whole amount is taken from the first entry only, never spread over later
            // entries.
            _quantidades.FirstOrDefault().DecrementarQuantidade(quantidade);
        }
        public virtual void Processar(IEnumerable<EstoqueQuantidade> quantidades)
        {
            // Incoming entries replace the current list rather than being merged with it.
            _quantidades = quantidades.Where(a => a.EstoqueReferencia == Id).ToList();
        }
        public virtual void Processar(IEnumerable<EstoqueQuantidadeReserva> quantidadesReservas)
        {
            _quantidadesReservada = quantidadesReservas.Where(a => a.EstoqueReferencia == Id).ToList();
        }
        protected virtual void Adicionar(params EstoqueQuantidade[] estoquesQuantidade)
        {
            var itens = estoquesQuantidade.ToListEmptyWhenNull();
            // A null or empty argument leaves the list unchanged.
            if (!itens.Any())
                return;

            _quantidades.AddRange(itens);
        }

        public virtual void Processar(IEnumerable<IItemEstoque> itens)
        {
        }

        public virtual IEnumerable<IItemEstoque> ObterItens()
        {
            // A single item lists only itself.
            return new List<IItemEstoque> { this };
        }

        protected virtual decimal ObterQuantidade(object value)
        {
            // Text that fails to parse leaves resultado at zero.
            decimal.TryParse(value.ToString(), out decimal resultado);
            return resultado;
        }
        public virtual string ToDescricao() => "Produto";
    }
}
