/*
 * Holds an attribute's available options together with the subset chosen from them, both settable
 * only from the constructor or subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class AtributoListaSelecionavel : Atributo
    {
        public AtributoListaSelecionavel(string valueId, string titulo, IEnumerable<OpcaoAtributo> opcoes, IEnumerable<OpcaoAtributo> opcoesSelecionadas = null) : base(valueId, titulo)
        {
            Opcoes = opcoes;
            // When IsNull reports the selection as null, as with the omitted default argument, an
            // empty sequence is stored so callers can enumerate it without a null check; Opcoes
            // gets no such replacement.
            OpcoesSelecionadas = opcoesSelecionadas.IsNull() ? Enumerable.Empty<OpcaoAtributo>() : opcoesSelecionadas;
        }
        /// <summary>
        /// Leaves both Opcoes and OpcoesSelecionadas null, unlike the other constructor.
        /// </summary>
        public AtributoListaSelecionavel()
        {
        }

        public virtual IEnumerable<OpcaoAtributo> Opcoes { get; protected set; }

        public virtual IEnumerable<OpcaoAtributo> OpcoesSelecionadas { get; protected set; }
    }
}
