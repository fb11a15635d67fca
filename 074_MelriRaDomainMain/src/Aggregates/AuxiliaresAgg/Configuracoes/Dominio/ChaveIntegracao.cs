/*
 * Holds an integration key string as a Texto setting named "Chave de integração", with a presence
 * check that Dominio combines with its other keys.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio
{
    public class ChaveIntegracao : Texto
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChaveIntegracao(string valor) : base(valor, "Chave de integração") { }

        /// <summary>
        /// True for any non-empty Valor, so "x" passes while null or "" fail; the text is not
        /// trimmed or checked further.
        /// </summary>
        public virtual Boolean Valido => !String.IsNullOrEmpty(this.Valor);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChaveIntegracao() : base("Chave de integração") { }
    }
}
