/*
 * UnidadeCarga holds an int, a string, a sequence of strings and a decimal, and uses the same
 * fluent-builder shape as Seguro. Criar makes an instance through the private constructor, the Com
 * methods set values and return that same instance, and Build copies the values into a new object
 * through the public constructor. The sequence is the one value with no static Definir or Obter
 * helper; it is handled only through its property.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal {
    public partial class UnidadeCarga {
        private int tipoUnidadeCarga;
        private string identificacaoUnidadeCarga;
        /// <summary>
        /// The reference is stored exactly as given. It is never enumerated, counted or
        /// null-checked in this class.
        /// </summary>
        private IEnumerable<string> lacresUnidadeCarga;
        /// <summary>
        /// The decimal value has its own decimal-typed helpers, so it is never handled as object.
        /// </summary>
        private decimal quantidadeRateadaUnidadeCarga;

        /// <summary>
        /// Reached only from Criar, which is where every builder chain begins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private UnidadeCarga() {
            InicializarObjeto(this);
        }

        /// <summary>
        /// This constructor assigns each value through its property setter rather than through the
        /// static helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnidadeCarga(int tipounidadecarga, string identificacaounidadecarga, IEnumerable<string> lacresunidadecarga, decimal quantidaderateadaunidadecarga) {
            TipoUnidadeCarga = tipounidadecarga;
            IdentificacaoUnidadeCarga = identificacaounidadecarga;
            // Whatever sequence the caller passes, null included, is kept as-is, with no copy of
            // its items.
            LacresUnidadeCarga = lacresunidadecarga;
            QuantidadeRateadaUnidadeCarga = quantidaderateadaunidadecarga;
        }

        public virtual int TipoUnidadeCarga {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => tipoUnidadeCarga; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => tipoUnidadeCarga = value; 
        }

        public virtual string IdentificacaoUnidadeCarga {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => identificacaoUnidadeCarga; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => identificacaoUnidadeCarga = value; 
        }

        public virtual IEnumerable<string> LacresUnidadeCarga {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lacresUnidadeCarga; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => lacresUnidadeCarga = value; 
        }

        public virtual decimal QuantidadeRateadaUnidadeCarga {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => quantidadeRateadaUnidadeCarga; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => quantidadeRateadaUnidadeCarga = value; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UnidadeCarga Criar() {
            return new UnidadeCarga();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeCarga ComTipoUnidadeCarga(int tipounidadecarga) {
            DefinirTipoUnidadeCarga(this, tipounidadecarga);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeCarga ComIdentificacaoUnidadeCarga(string identificacaounidadecarga) {
            DefinirIdentificacaoUnidadeCarga(this, identificacaounidadecarga);
            return this;
        }

        /// <summary>
        /// The sequence has no static Definir helper, so this method assigns the property directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeCarga ComLacresUnidadeCarga(IEnumerable<string> lacresunidadecarga) {
            LacresUnidadeCarga = lacresunidadecarga;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeCarga ComQuantidadeRateadaUnidadeCarga(decimal quantidaderateadaunidadecarga) {
            DefinirQuantidadeRateadaUnidadeCarga(this, quantidaderateadaunidadecarga);
            return this;
        }

        /// <summary>
        /// Produces a new instance from the values currently held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UnidadeCarga Build() {
            // The sequence is passed by reference. The builder and the built object therefore
            // point to the same sequence object, and any later change to a mutable collection
            // shows up through both.
            return new UnidadeCarga(ObterTipoUnidadeCarga(this), (string)ObterIdentificacaoUnidadeCarga(this), LacresUnidadeCarga, ObterQuantidadeRateadaUnidadeCarga(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTipoUnidadeCarga(object a, int value) {
            ((UnidadeCarga)a).TipoUnidadeCarga = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdentificacaoUnidadeCarga(object a, object b) {
            ((UnidadeCarga)a).IdentificacaoUnidadeCarga = (string)b;
        }

        /// <summary>
        /// If a is not a UnidadeCarga, the cast throws InvalidCastException. If a is null, the
        /// assignment throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirQuantidadeRateadaUnidadeCarga(object a, decimal value) {
            ((UnidadeCarga)a).QuantidadeRateadaUnidadeCarga = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterTipoUnidadeCarga(object a) {
            return ((UnidadeCarga)a).TipoUnidadeCarga;
        }

        /// <summary>
        /// The value is returned typed as object, so Build casts it back to string. A null value
        /// stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIdentificacaoUnidadeCarga(object a) {
            return ((UnidadeCarga)a).IdentificacaoUnidadeCarga;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterQuantidadeRateadaUnidadeCarga(object a) {
            return ((UnidadeCarga)a).QuantidadeRateadaUnidadeCarga;
        }
    }
}
