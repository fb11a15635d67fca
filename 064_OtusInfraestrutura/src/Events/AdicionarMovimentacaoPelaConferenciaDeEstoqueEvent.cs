/*
 * Value-type event with a list of string and decimal pairs; Itens has no setter, but the list it
 * points to can still be changed.
 */
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Events
{
    public struct AdicionarMovimentacaoPelaConferenciaDeEstoqueEvent
    {
        public AdicionarMovimentacaoPelaConferenciaDeEstoqueEvent(IList<Tuple<string, decimal>> itens)
        {
            Itens = itens;
        }

        public IList<Tuple<string, decimal>> Itens
        {
            get;
        }
    }
}
