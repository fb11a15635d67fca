/*
 * Groups ComposicaoItem components under one Id; the collection stays null until it is assigned.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class Composicao
    {
        public int Id { get; set; }
        public IEnumerable<ComposicaoItem> Componentes { get; set; }
    }
}
