/*
 * Treats a stock item as a node that holds child items. Processar with the full item set keeps as
 * children only those whose EstoqueReferenciaParent equals this Id. That call must come before
 * Adicionar or the quantity passes, because _lista is only created there. The quantity and
 * reservation passes go down to each child first. This node's own lists then become the children's
 * lists joined together.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public abstract class ItemEstoqueBase : ItemEstoque, IItemEstoqueBase
    {
        private List<IItemEstoque> _lista;

        public virtual IEnumerable<IItemEstoque> Lista
        {
            get { return _lista; }
        }

        public override void Adicionar(params IItemEstoque[] item)
        {
            var itens = item.ToListEmptyWhenNull();
            // An empty or null argument leaves the children unchanged.
            if (itens.Any()) _lista.AddRange(itens);
        }

        public override void Processar(IEnumerable<EstoqueQuantidade> quantidades)
        {
            foreach (var item in Lista)
            {
                item.Processar(quantidades);
            }

            // Children are processed first, so each child's Quantidades already reflect this pass
            // before they are flattened. The node keeps no quantities of its own.
            _quantidades = Lista.SelectMany(x => x.Quantidades).ToListEmptyWhenNull();
        }

        public override void Processar(IEnumerable<EstoqueQuantidadeReserva> quantidadesReservas)
        {
            foreach (var item in Lista)
            {
                item.Processar(quantidadesReservas);
            }

            _quantidadesReservada = Lista.SelectMany(x => x.QuantidadesReservada).ToListEmptyWhenNull();
        }

        public override IEnumerable<IItemEstoque> ObterItens()
        {
            // Each child's ObterItens results come first and this node is appended last, so a node
            // with two children yields the children's items followed by the node.
            return new List<IItemEstoque>(Lista.SelectMany(x => x.ObterItens())) { this };
        }

        public override void Processar(IEnumerable<IItemEstoque> itens)
        {
            // This replaces any children added earlier. Items whose EstoqueReferenciaParent
            // differs from Id are dropped.
            _lista = itens.Where(a => (a.EstoqueReferenciaParent == this.Id)).ToListEmptyWhenNull();
        }


   

        public ItemEstoqueBase()
            : base()
        {
        }

      
    }
}
