/*
 * Holds a sequence of components. ValidarComposicao reports whether the sequence has at least one
 * element, so the Null variant, built from an empty sequence, always fails that check.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class ComposicaoNull : Composicao
    {
        public ComposicaoNull() : base(Enumerable.Empty<ComponenteNull>()) { }
    }
    public class Composicao
    {
        public Composicao(IEnumerable<Componente> componentes)
        {
            Componentes = componentes;
        }

        public bool ValidarComposicao()
        {
            return Componentes.Any();
        }

        public IEnumerable<Componente> Componentes { get; }
    }
}
