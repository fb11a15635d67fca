/*
 * Models a stock record whose quantities are split across per-item entries (grid or lot items)
 * that belong to it. Assigning Itens filters the incoming items to those whose parent reference
 * equals this stock's Id, keeps them in an internal list, and has each kept item process the full
 * item set, the quantities and the reserved quantities. Totals, reservation sums and availability
 * checks all read from that filtered list. Sales checks and available-item queries subtract what
 * other sales already hold of the same item Id.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public abstract class EstoqueBase : Estoque, IEstoqueBase
    {
        #region Propriedades

        /// <summary>
        /// Filtered subset of Itens that belongs to this stock; it stays null until Itens is first
        /// assigned.
        /// </summary>
        private List<IItemEstoque> _lista;

        private IEnumerable<IItemEstoque> _itens;

        private IEnumerable<LinhaColuna> _linhasColunas;

        public virtual IEnumerable<IItemEstoque> Itens
        {
            get { return _itens; }
            // Setting the items also rebuilds _lista, so Lista and the quantity totals follow
            // every assignment.
            protected set
            {
                _itens = value;
                ProcessarItens(_itens);
            }
        }

        public virtual IEnumerable<IItemEstoque> Lista
        {
            get { return _lista; }
        }

        public override decimal Quantidade
        {
            get { return _lista.Sum(x => x.Quantidade); }
        }

        public override decimal QuantidadeReservada
        {
            get
            {
                List<EstoqueQuantidadeReserva> reservas = QuantidadesReservadas.ToListEmptyWhenNull();
                // Adds reservations held by the items to aggregate reservations that no item
                // claims by Id. Example: items reserve 3 (id A) and 2 (id B), and the aggregate
                // holds A=3, B=2, C=4; the result is 5 + 4 = 9, so A and B are not counted twice.
                decimal quantidadeReservada = _lista.Sum(x => x.QuantidadeReservada);
                decimal quantidadeReservadaSemLote = reservas.
                    Where(reserva => !reserva.Id.In(_lista.
                        SelectMany(x => x.QuantidadesReservada.Select(y => y.Id)).
                        ToArray())).
                    Sum(quantidade => quantidade.Quantidade);

                return quantidadeReservada + quantidadeReservadaSemLote;
            }
        }

        public virtual IEnumerable<LinhaColuna> LinhasColunas
        {
            get { return _linhasColunas; }
            protected set { _linhasColunas = value; }
        }

        #endregion Propriedades

        #region Métodos

        private void AdicionarItens(params IItemEstoque[] item)
        {
            List<IItemEstoque> parametro = item.ToListEmptyWhenNull();
            if (!parametro.Any()) return;

            _lista.AddRange(parametro);
        }

        private void ProcessarItens(IEnumerable<IItemEstoque> itens)
        {
            // A null set leaves the previous list unchanged.
            if (itens.IsNull()) return;
            _lista = itens.Where(PertenceAoEstoque).ToListEmptyWhenNull();
            foreach (IItemEstoque itemEstoque in _lista)
            {
                // Each item receives the unfiltered set, including items outside this stock,
                // before it receives the quantities and reservations.
                itemEstoque.Processar(itens);
                itemEstoque.Processar(Quantidades);
                itemEstoque.Processar(QuantidadesReservadas.ToListEmptyWhenNull());
            }
        }

        protected override void ProcessarQuantidadeReservada()
        {
            // Guards against the list not yet having been built from Itens.
            if (_lista.IsNull()) return;
            if (!_lista.Any()) return;

            foreach (IItemEstoque item in _lista)
                item.Processar(QuantidadesReservadas.ToListEmptyWhenNull());
        }

        public override EstoqueMovimentacao ObterEstoqueMovimentacao(FatorConversao fatorConversao = null)
        {
            // The movement is built with a null conversion factor, whatever argument is passed.
            return new EstoqueBaseMovimentacao(this, (FatorConversao)null);
        }

        public override IEnumerable<IItemEstoque> Pesquisar(string informacao, decimal quantidade = 1)
        {
            // The search text is stripped of diacritics and lowercased before lookup. The barcode
            // is only lowercased before it is compared with that text.
            var informacaoPesquisa = informacao?.
                RemoveDiacritics().
                ToLower();
            // Text not found in InformacoesPesquisa yields an empty result without scanning the
            // items.
            if (!InformacoesPesquisa.Contains(informacaoPesquisa))
                return Enumerable.Empty<IItemEstoque>();

            return Itens.
                OfType<ItemEstoqueGrade>().
                Where(x => x.
                    CodigoBarras.
                    ToLower().
                    Equals(informacaoPesquisa)).
                Select(x => x.Criar(quantidade));
        }

        public override void TemEstoque(Estoque estoque, IEnumerable<Estoque> estoquesVendidos, bool permitirEstoqueNegativo, bool isOrcamento)
        {
            EstoqueBase estoqueBase = estoque as EstoqueBase;
            // Only another EstoqueBase is checked, and allowing negative stock skips the check
            // entirely.
            if (permitirEstoqueNegativo || estoqueBase.IsNull()) return;

            foreach (IItemEstoque itemVendido in estoqueBase.Itens)
            {
                IItemEstoque item = Itens.FirstOrDefault(x => x.Id == itemVendido.Id);

                decimal quantidadeVendida = estoquesVendidos.
                    OfType<EstoqueBase>().
                    Select(x => x.Itens.FirstOrDefault(y => y.Id == itemVendido.Id)).
                    Sum(x => x == null ? 0 : x.Quantidade);

                // Example: an item holds 10, other sales take 4, and this sale asks for 7. The
                // result is 6, and since 7 > 6 the method throws.
                decimal resultado = item.Quantidade - quantidadeVendida;
                if (itemVendido.Quantidade > resultado)
                    throw new Exception($"{itemVendido.ToDescricao()} atingiu estoque negativo!");
            }
        }

        public virtual IEnumerable<IItemEstoque> ObterDisponiveisVenda(IEnumerable<Estoque> estoquesVendidos, bool permitirEstoqueNegativo)
        {
            List<IItemEstoque> lista = Itens.
                Where(itemEstoque =>
                {
                    // Availability is the item's own quantity minus the same-Id quantities found
                    // in all other sales' items.
                    decimal totalEstoque = itemEstoque.Quantidade;
                    decimal totalEstoqueVenda = estoquesVendidos.
                        OfType<EstoqueBase>().
                        Select(x => x.Itens.FirstOrDefault(y => y.Id == itemEstoque.Id)).
                        Sum(x => x == null ? 0 : x.Quantidade);

                    decimal totalEstoqueDisponivel = totalEstoque - totalEstoqueVenda;

                    IItemEstoqueLote itemLote = itemEstoque.To<IItemEstoqueLote>();
                    // A blocked lot is excluded even when negative stock is allowed, because this
                    // test runs first.
                    if (itemLote != null && itemLote.Bloqueado) return false;
                    if (permitirEstoqueNegativo) return true;

                    // Zero availability excludes the item. For example, 5 held minus 5 sold leaves
                    // nothing to sell.
                    return totalEstoqueDisponivel > 0;
                }).
                ToList<IItemEstoque>();

            // The filtered items are reprocessed so that Lista holds only items belonging to this
            // stock. _itens is left unchanged.
            ProcessarItens(lista);
            return Lista;
        }

        private IItemEstoque ObterItem(ObjectId objectId)
        {
            return Itens.FirstOrDefault(x => x.Id.Equals(objectId));
        }

        private IItemEstoque SetarReferenciaItem(IItemEstoque itemEstoque)
        {
            return (IItemEstoque)itemEstoque.SetarReferenciaParent(Id);
        }

        private IEnumerable<EstoqueQuantidade> ObterQuantidadesComReferencia(IItemEstoque item)
        {
            return item.Quantidades.Select(SetarReferenciaQuantidade);
        }

        private EstoqueQuantidade SetarReferenciaQuantidade(EstoqueQuantidade quantidade)
        {
            return (EstoqueQuantidade)quantidade.SetarReferenciaParent(Id);
        }

        private bool PertenceAoEstoque(IItemEstoque item)
        {
            // Ownership is decided by the parent reference alone.
            return item.EstoqueReferenciaParent == Id;
        }

        #endregion Métodos

        #region Construtores

        public EstoqueBase()
        {
        }

        #endregion Construtores
    }
}
