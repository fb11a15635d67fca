/*
 * Keeps, per company, the display order of its menus as a list of ItemOrdemCardapio entries stored
 * in the OrdensCardapio collection. AtualizarItens replaces the list wholesale, and
 * AdicionarCardapio appends one menu at the highest possible position so it sorts last. Ordenar
 * applies this order to a set of Cardapio objects, stamping each matched menu with its position.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;

    [CollectionName("OrdensCardapio")]
    public class OrdemCardapio : EntityBase, IEntityEmpresa {
        private IEnumerable<ItemOrdemCardapio> _itens;
        private ObjectId _empresaReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrdemCardapio(ObjectId empresaReferencia, IEnumerable<ItemOrdemCardapio> itens, ObjectId id = default(ObjectId)) : base(id) {
            EmpresaReferencia = empresaReferencia;
            Itens = itens;
        }

        public virtual IEnumerable<ItemOrdemCardapio> Itens {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _itens;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _itens = value;
            }
        }

        public virtual ObjectId EmpresaReferencia {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _empresaReferencia;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _empresaReferencia = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrdemCardapio AtualizarItens(IEnumerable<ItemOrdemCardapio> itens) {
            Itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrdemCardapio AdicionarCardapio(string cardapioId) {
            // Copies the current items into a new List, so the sequence given earlier is not
            // modified; if Itens is null the List constructor throws. Every menu added this way
            // gets int.MaxValue, and the stable OrderBy in Ordenar keeps such ties in insertion
            // order.
            Itens = new List<ItemOrdemCardapio>(Itens) {
                ItemOrdemCardapio.Criar().ComOrdem(int.MaxValue).ComCardapioReferencia(cardapioId).Build()
            };
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Cardapio> Ordenar(IEnumerable<Cardapio> cardapios) {
            List<Cardapio> ordenados = new List<Cardapio>();
            // Menus with no item are dropped and items pointing at absent menus are skipped.
            // Example: items A:2, B:1, C:int.MaxValue with menus A and C gives [A, C].
            foreach (ItemOrdemCardapio itemOrdem in Itens.OrderBy(x => x.Ordem)) {
                // Searches cardapios once per item, so a lazy query is re-enumerated each time;
                // two items with the same reference add that menu twice.
                Cardapio cardapio = cardapios.FirstOrDefault(x => x.Id.Equals(itemOrdem.CardapioReferencia));
                if (cardapio != null) {
                    cardapio.AdicionarOrdem(itemOrdem.Ordem);
                    ordenados.Add(cardapio);
                }
            }
            return ordenados;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrdemCardapio() {
        }
    }
}
