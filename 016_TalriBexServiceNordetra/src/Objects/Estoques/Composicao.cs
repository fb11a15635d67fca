/*
 * A composition is only a holder for the sequence of component items it is given; the sequence is
 * stored as passed, with no copy or check.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Composicao 
    {
        public Composicao(IEnumerable<ComposicaoItem> itens)
        {
            Itens = itens;             
        }

        public IEnumerable<ComposicaoItem> Itens { get; }
    }
}
