/*
 * Tests the selection rules of Lista<T>. Adding selects the new item and raises AdicionouEvent,
 * and removing moves the selection back to the first item. Moving past either end wraps only when
 * RolagemRecursiva is on. An empty list is invalid and reports why through its string indexer.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Xunit;

namespace Suite.Tests.Mvvm
{
    public class ListaTests
    {
        [Fact]
        public void Adding_selects_the_item_added_last_and_removing_selects_the_first()
        {
            // A list built from items starts with its first item selected.
            var lista = new Lista<string>(new[] { "a", "b" });
            var adicionados = new List<string>();
            lista.AdicionouEvent += (sender, item) => adicionados.Add(item);
            Assert.Equal("a", lista.ItemSelecionado);

            lista.Adicionar("c");
            Assert.Equal("c", lista.ItemSelecionado);
            Assert.Equal(new[] { "c" }, adicionados);

            lista.Remover("c");
            Assert.Equal("a", lista.ItemSelecionado);
            Assert.Equal(2, lista.Numero);
        }

        [Fact]
        public void Moving_past_either_end_wraps_only_with_rolagem_recursiva()
        {
            var lista = new Lista<int>(new[] { 1, 2, 3 });
            lista.PosicionarNoUltimo();
            // With RolagemRecursiva off, moving past the last item leaves the selection on 3.
            lista.PosicionarNoProximo();
            Assert.Equal(3, lista.ItemSelecionado);

            lista.RolagemRecursiva = true;
            // With wrapping on, moving on from the last item selects the first, and moving back
            // from the first selects the last.
            lista.PosicionarNoProximo();
            Assert.Equal(1, lista.ItemSelecionado);
            lista.PosicionarNoAnterior();
            Assert.Equal(3, lista.ItemSelecionado);
        }

        [Fact]
        public void An_empty_list_is_invalid_with_its_message_until_an_item_comes_in()
        {
            var lista = new Lista<string>();
            Assert.False(lista.Valid);
            // The indexer, keyed by the Itens property name, returns the empty-list message.
            Assert.Equal("Não existem itens na lista.", lista[nameof(lista.Itens)]);

            lista.Adicionar("a");
            Assert.True(lista.Valido);
            // Once the list is valid, Error is the empty string rather than null.
            Assert.Equal(string.Empty, lista.Error);
        }
    }
}
