/*
 * Models a stock movement made of individual stock items and keeps a filtered view of the items
 * that belong to it. When items are assigned through the setter, it keeps the items whose parent
 * reference equals its own Id and processes each one against the full item set and the quantities.
 * One Criar overload merges items from several movements by item Id. The other reprocesses items
 * against a given quantity list. Efetivar raises a domain event and then delegates to the base.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao
{
    public class EstoqueBaseMovimentacao : EstoqueMovimentacao, IEstoqueBase
    {
        private IEnumerable<IItemEstoque> _itens;
        private IEnumerable<IItemEstoque> _lista;

        private readonly bool _isLote;
        private readonly bool _isSerial;
        private readonly bool _isGrade;

        public EstoqueBaseMovimentacao()
        {
        }

        private EstoqueBaseMovimentacao(IEnumerable<IItemEstoque> itens, decimal quantidadeParaMontarComposicao,
            decimal quantidade,
            IEnumerable<EstoqueQuantidade> quantidades, ObjectId id)
            : base(quantidadeParaMontarComposicao, quantidade, quantidades, id)
        {
            // Assigning through the property rather than the field runs OrganizarItens after the
            // base constructor has set Id and the quantities, which the filtering depends on.
            Itens = itens;
        }

        public virtual IEnumerable<IItemEstoque> Lista
        {
            get { return _lista; }
        }

        public virtual IEnumerable<IItemEstoque> Itens
        {
            get { return _itens; }
            protected set
            {
                _itens = value;
                OrganizarItens(_itens);
            }
        }

        public virtual void SetarItens(IEnumerable<IItemEstoque> itens)
        {
            // This writes the field directly, so Lista is not rebuilt and still holds whatever
            // OrganizarItens produced last.
            _itens = itens;
        }

        private void OrganizarItens(IEnumerable<IItemEstoque> itens)
        {
            // A null item set leaves the previous Lista untouched.
            if (HelperObject.IsNull(itens))
                return;

            // Only items whose parent reference equals this movement's Id are kept, and each one
            // is then processed against every item and against Quantidades.
            _lista = itens.Where(a => a.EstoqueReferenciaParent == Id).ToListEmptyWhenNull();

            foreach (var item in _lista)
            {
                item.Processar(itens);
                item.Processar(Quantidades);
            }
        }

        public override void Efetivar()
        {
            // The event is raised before base.Efetivar runs.
            DomainEvent.Raise(new EfetivouEstoqueBaseMovimentacaoEvent(this));
            base.Efetivar();
        }

        public virtual bool IsLote { get { return _isLote; } }

        public virtual bool IsSerial { get { return _isSerial; } }

        public virtual bool IsGrade { get { return _isGrade; } }

        public override EstoqueMovimentacao Criar(IEnumerable<EstoqueMovimentacao> estoques)
        {
            // Item lists from all movements are grouped by item Id, so item A with quantity 2 in
            // one movement and 3 in another becomes a single A with quantity 5.
            var gruposItens = estoques.OfType<EstoqueBaseMovimentacao>()
                .SelectMany(a => a.Itens)
                .GroupBy(a => a.Id);
            var itens = new List<IItemEstoque>();

            foreach (var grupoItens in gruposItens)
            {
                var primeiroItem = grupoItens.FirstOrDefault();
                var itemEstoque = primeiroItem
                    .Criar(grupoItens.Sum(a => a.Quantidade))
                    .SetarReferenciaParent(primeiroItem.EstoqueReferenciaParent);
                itens.Add(itemEstoque);
            }

            // The total is the sum of the merged item quantities, while Id and
            // QuantidadeParaMontarComposicao come from this instance.
            return new EstoqueBaseMovimentacao(itens, QuantidadeParaMontarComposicao, itens.Sum(a => a.Quantidade),
                itens.SelectMany(a => a.Quantidades), Id);
        }

        internal override EstoqueMovimentacao Criar(IEnumerable<EstoqueQuantidade> estoqueQuantidades)
        {
            // Null input becomes an empty list, which gives a total of zero.
            var lista = estoqueQuantidades.ToListEmptyWhenNull();

            return new EstoqueBaseMovimentacao(
                Itens
                    .Select(itemEstoque =>
                    {
                        // Processar is called on the same item instances held in Itens, and items
                        // with a quantity of zero or less after processing are dropped.
                        itemEstoque.Processar(lista);
                        return itemEstoque;
                    })
                    .Where(a => a.Quantidade > decimal.Zero)
                    .ToListEmptyWhenNull(),
                QuantidadeParaMontarComposicao,
                lista.Sum(a => a.Quantidade),
                lista,
                Id);
        }
    }
}
