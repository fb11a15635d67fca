/*
 * Groups the Dominio settings (counter key, integration key, token and its expiry time) as a
 * GrupoConfiguracao. The setters are protected, so only this class or a subclass can assign them,
 * and Valido reports whether the three text settings all hold a value.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio
{
    public class Dominio : GrupoConfiguracao
    {
        public virtual ChaveContador ChaveContador { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual ChaveIntegracao ChaveIntegracao { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual TempoExpiracao TempoExpiracao { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Token here resolves to the Token class in this namespace, which has Valido, not the
        /// DePagar one.
        /// </summary>
        public virtual Token Token { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Reads all three key properties, so they must be assigned first; &amp;&amp; stops at the
        /// first failure, e.g. an empty ChaveIntegracao yields false without reading Token.
        /// TempoExpiracao is not checked.
        /// </summary>
        public virtual Boolean Valido => ChaveContador.Valido && ChaveIntegracao.Valido && Token.Valido;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dominio() { }
    }
}
