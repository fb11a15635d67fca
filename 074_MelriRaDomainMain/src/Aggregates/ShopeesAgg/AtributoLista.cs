/*
 * Models an attribute whose value is one option chosen from a set of options, kept alongside the
 * identifier and title the base class receives.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class AtributoLista : Atributo
    {
        public AtributoLista(String valueId, String titulo, OpcaoAtributo selecionado, IEnumerable<OpcaoAtributo> opcoes) : base(valueId, titulo)
        {
            this.Selecionado = selecionado;
            this.Opcoes = opcoes;
        }

        public virtual OpcaoAtributo Selecionado { get; protected set; }

        public virtual IEnumerable<OpcaoAtributo> Opcoes { get; protected set; }

        /// <summary>
        /// Leaves Selecionado and Opcoes null; only the four-argument constructor sets them.
        /// </summary>
        public AtributoLista() { }
    }
}
