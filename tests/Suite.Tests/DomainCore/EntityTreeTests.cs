/*
 * Exercises a self-typed entity tree through a small chart of accounts. The root gets a code,
 * ContruirHerarquia numbers every branch from it, ProcessarItens adds item values up the tree, and
 * DesativarTodos spreads deactivation down. DomainEvent delivers each raised event only to
 * callbacks registered for its type. Each test builds a fresh tree with Plano.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using Xunit;

namespace Suite.Tests.DomainCore
{
    public class EntityTreeTests
    {
        private class Conta : EntityTree<Conta>
        {
            /// <summary>
            /// Atualizar sets the description and the active flag, and the children array becomes
            /// Branches as given, so the argument order is the branch order.
            /// </summary>
            public Conta(string descricao, bool ativo, params Conta[] filhos)
            {
                Atualizar(descricao, "0", string.Empty, ativo, default, default);
                Branches = filhos;
            }
        }

        private class Movimento : IItemEntityTreeValor
        {
            public string CodigoUnico { get; set; }
            public decimal Valor { get; set; }
            public IEnumerable<IItemAgrupamento> Itens => Enumerable.Empty<IItemAgrupamento>();
        }

        /// <summary>
        /// Four nodes: Despesas holds Pessoal, which holds Salários, and also holds the inactive
        /// Aluguel.
        /// </summary>
        private static Conta Plano() =>
            new Conta("Despesas", true, new Conta("Pessoal", true, new Conta("Salários", true)), new Conta("Aluguel", false));

        [Fact]
        public void Building_the_hierarchy_numbers_the_branches_from_the_root_code()
        {
            var raiz = Plano();
            raiz.SetarCodigoUnico("2");

            // The root code has to be set first, because numbering appends each branch's position
            // to its parent's code. That gives 2.1 for Pessoal, 2.1.1 for Salários and 2.2 for
            // Aluguel, which Obter lists depth first.
            raiz.ContruirHerarquia(string.Empty);

            Assert.Equal(new[] { "2", "2.1", "2.1.1", "2.2" }, raiz.Obter().Select(x => x.CodigoUnico));
            Assert.Equal(new[] { "2", "2.1", "2.1.1", "2.2" }, raiz.CodigosUnico);
            Assert.True(raiz.IsPrincipal);
            Assert.False(raiz.Obter("2.1").IsPrincipal);
            Assert.True(raiz.Obter("2.1.1").IsUltimoNivel);
            Assert.Null(raiz.Obter("3"));
        }

        [Fact]
        public void A_node_is_worth_its_own_movements_and_those_of_its_branches()
        {
            var raiz = Plano();
            raiz.SetarCodigoUnico("2");
            raiz.ContruirHerarquia(string.Empty);

            raiz.ProcessarItens(new[]
            {
                new Movimento { CodigoUnico = "2.1.1", Valor = 100m },
                new Movimento { CodigoUnico = "2.1", Valor = 5m },
                new Movimento { CodigoUnico = "2.2", Valor = 30m },
                new Movimento { CodigoUnico = "9", Valor = 1000m }
            });

            // Traced: 2.1 has 5 of its own plus 100 from 2.1.1, making 105. The root adds 30 from
            // 2.2 for 135. The item coded 9 matches no node and counts nowhere.
            Assert.Equal(135m, raiz.Valor);
            Assert.Equal(105m, raiz.Obter("2.1").Valor);
        }

        [Fact]
        public void Deactivating_a_node_deactivates_its_whole_subtree()
        {
            var raiz = Plano();

            // This tree is never numbered, yet deactivation still reaches all four nodes through
            // Branches.
            raiz.DesativarTodos();

            Assert.All(raiz.Obter(), x => Assert.False(x.Ativo));
            Assert.Empty(raiz.Obter().AsQueryable().Where(EntitySpecification<Conta>.Ativo().SatisfiedBy()));
        }

        [Fact]
        public void A_raised_event_reaches_the_callback_registered_for_its_type()
        {
            Conta recebida = null;
            var conta = Plano();
            // The callback is keyed on the add event type, so raising the update event for the
            // same entity leaves recebida null.
            DomainEvent.Register<DepoisAdicionarEntityEvent<Conta>>(e => recebida = e.Entity);

            DomainEvent.Raise(new DepoisAtualizarEntityEvent<Conta>(conta));
            Assert.Null(recebida);
            DomainEvent.Raise(new DepoisAdicionarEntityEvent<Conta>(conta));
            Assert.Same(conta, recebida);
        }
    }
}
