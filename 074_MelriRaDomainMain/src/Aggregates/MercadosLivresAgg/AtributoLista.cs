/*
 * List attribute kind that keeps the full option set alongside the chosen option, both stored as
 * given with no check that Selecionado is among Opcoes; AtributoUnidade builds on it to add a
 * numeric amount.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class AtributoLista : Atributo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtributoLista(string valueId, string titulo, OpcaoAtributo selecionado, IEnumerable<OpcaoAtributo> opcoes) : base(valueId, titulo)
        {
            Selecionado = selecionado;
            Opcoes = opcoes;
        }

        public virtual OpcaoAtributo Selecionado { get; protected set; }

        public virtual IEnumerable<OpcaoAtributo> Opcoes { get; protected set; }

        public AtributoLista()
        {
        }
    }
}
