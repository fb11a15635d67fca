/*
 * Seguro stores one int and six string values behind virtual properties with protected setters,
 * and acts as its own fluent builder. Criar returns an instance made by the private constructor.
 * Each Com method writes one value through its matching static Definir helper and returns that
 * same instance. Build reads every value back through the Obter helpers and passes them to the
 * public constructor, which produces a separate object. The internal Definir and Obter helpers
 * take the target as object and cast it, so code elsewhere in the assembly can read and write
 * values without a typed reference. Every member is marked NoInlining, so the JIT keeps each one
 * as a real call.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal {
    public partial class Seguro {
        /// <summary>
        /// This is the only non-string field, so its Definir and Obter helpers are typed int rather
        /// than object.
        /// </summary>
        private int tipoResponsavelSeguro;
        private string descricaoResponsavelSeguro;
        private string documentoResponsavelSeguro;
        private string nomeSeguradora;
        private string cnpjSeguradora;
        private string numeroApolice;
        private string numeroAverbacao;

        /// <summary>
        /// Only Criar can reach this constructor, so a builder chain has to start from
        /// Seguro.Criar().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Seguro() {
            InicializarObjeto(this);
        }

        /// <summary>
        /// This constructor is the target of Build. It sets all seven values in one call and routes
        /// each one through the same static helpers that the Com methods use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Seguro(int tiporesponsavelseguro, string descricaoresponsavelseguro, string documentoresponsavelseguro, string nomeseguradora, string cnpjseguradora, string numeroapolice, string numeroaverbacao) {
            // InicializarObjeto runs before the setters, so the arguments, rather than anything
            // that initialization assigns, end up as the final values.
            InicializarObjeto(this);
            DefinirTipoResponsavelSeguro(this, tiporesponsavelseguro);
            DefinirDescricaoResponsavelSeguro(this, descricaoresponsavelseguro);
            DefinirDocumentoResponsavelSeguro(this, documentoresponsavelseguro);
            DefinirNomeSeguradora(this, nomeseguradora);
            DefinirCnpjSeguradora(this, cnpjseguradora);
            DefinirNumeroApolice(this, numeroapolice);
            DefinirNumeroAverbacao(this, numeroaverbacao);
        }

        /// <summary>
        /// The setter is protected, so code outside the type and its subclasses can change this
        /// value only through a constructor, a Com method or the internal Definir helper.
        /// </summary>
        public virtual int TipoResponsavelSeguro {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => tipoResponsavelSeguro; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => tipoResponsavelSeguro = value; 
        }

        public virtual string DescricaoResponsavelSeguro {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => descricaoResponsavelSeguro; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => descricaoResponsavelSeguro = value; 
        }

        public virtual string DocumentoResponsavelSeguro {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => documentoResponsavelSeguro; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => documentoResponsavelSeguro = value; 
        }

        public virtual string NomeSeguradora {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => nomeSeguradora; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => nomeSeguradora = value; 
        }

        public virtual string CnpjSeguradora {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => cnpjSeguradora; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => cnpjSeguradora = value; 
        }

        public virtual string NumeroApolice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => numeroApolice; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => numeroApolice = value; 
        }

        public virtual string NumeroAverbacao {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => numeroAverbacao; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => numeroAverbacao = value; 
        }

        /// <summary>
        /// Starts a builder. Nothing is validated here or at any later step, so unset values are
        /// whatever InicializarObjeto leaves in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Seguro Criar() {
            return new Seguro();
        }

        /// <summary>
        /// The Com methods change the current instance in place and return it for chaining. For
        /// example, Criar().ComNumeroApolice("A").ComNumeroApolice("B") ends with NumeroApolice set
        /// to "B", because the later call overwrites the earlier one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComTipoResponsavelSeguro(int tiporesponsavelseguro) {
            DefinirTipoResponsavelSeguro(this, tiporesponsavelseguro);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComDescricaoResponsavelSeguro(string descricaoresponsavelseguro) {
            DefinirDescricaoResponsavelSeguro(this, descricaoresponsavelseguro);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComDocumentoResponsavelSeguro(string documentoresponsavelseguro) {
            DefinirDocumentoResponsavelSeguro(this, documentoresponsavelseguro);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComNomeSeguradora(string nomeseguradora) {
            DefinirNomeSeguradora(this, nomeseguradora);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComCnpjSeguradora(string cnpjseguradora) {
            DefinirCnpjSeguradora(this, cnpjseguradora);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComNumeroApolice(string numeroapolice) {
            DefinirNumeroApolice(this, numeroapolice);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro ComNumeroAverbacao(string numeroaverbacao) {
            DefinirNumeroAverbacao(this, numeroaverbacao);
            return this;
        }

        /// <summary>
        /// Returns a new instance, not this one. Later Com calls on the builder therefore do not
        /// reach an object that was already built, and one builder can produce several results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguro Build() {
            // The string Obter helpers return object, so each value is cast back to string here. A
            // null value passes through the cast unchanged.
            return new Seguro(ObterTipoResponsavelSeguro(this), (string)ObterDescricaoResponsavelSeguro(this), (string)ObterDocumentoResponsavelSeguro(this), (string)ObterNomeSeguradora(this), (string)ObterCnpjSeguradora(this), (string)ObterNumeroApolice(this), (string)ObterNumeroAverbacao(this));
        }

        /// <summary>
        /// If a is not a Seguro, the cast throws InvalidCastException. If a is null, the cast
        /// succeeds and the property assignment then throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTipoResponsavelSeguro(object a, int value) {
            ((Seguro)a).TipoResponsavelSeguro = value;
        }

        /// <summary>
        /// The value is typed object. A non-string b throws InvalidCastException, while a null b is
        /// stored as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDescricaoResponsavelSeguro(object a, object b) {
            ((Seguro)a).DescricaoResponsavelSeguro = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDocumentoResponsavelSeguro(object a, object b) {
            ((Seguro)a).DocumentoResponsavelSeguro = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNomeSeguradora(object a, object b) {
            ((Seguro)a).NomeSeguradora = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCnpjSeguradora(object a, object b) {
            ((Seguro)a).CnpjSeguradora = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroApolice(object a, object b) {
            ((Seguro)a).NumeroApolice = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirNumeroAverbacao(object a, object b) {
            ((Seguro)a).NumeroAverbacao = (string)b;
        }

        /// <summary>
        /// The int value is returned directly, so Build needs no cast for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterTipoResponsavelSeguro(object a) {
            return ((Seguro)a).TipoResponsavelSeguro;
        }

        /// <summary>
        /// Like the other string getters, this one returns the value typed as object. Callers must
        /// cast it, as Build does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDescricaoResponsavelSeguro(object a) {
            return ((Seguro)a).DescricaoResponsavelSeguro;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDocumentoResponsavelSeguro(object a) {
            return ((Seguro)a).DocumentoResponsavelSeguro;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNomeSeguradora(object a) {
            return ((Seguro)a).NomeSeguradora;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCnpjSeguradora(object a) {
            return ((Seguro)a).CnpjSeguradora;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNumeroApolice(object a) {
            return ((Seguro)a).NumeroApolice;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterNumeroAverbacao(object a) {
            return ((Seguro)a).NumeroAverbacao;
        }
    }
}
