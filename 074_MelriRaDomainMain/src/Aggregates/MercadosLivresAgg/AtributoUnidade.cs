/*
 * Unit attribute kind: a list attribute whose selected option is paired with a decimal amount, so
 * it exposes Selecionado, Opcoes and Valor together; the base constructor sets the list part
 * before Valor is assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class AtributoUnidade : AtributoLista
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtributoUnidade(string valueId, string titulo, OpcaoAtributo selecionado, IEnumerable<OpcaoAtributo> opcoes, decimal valor) : base(valueId, titulo, selecionado, opcoes)
        {
            Valor = valor;
        }

        public virtual decimal Valor { get; protected set; }

        public AtributoUnidade()
        {
        }
    }
}
