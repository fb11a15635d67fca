/*
 * Holds a configuration entry that points at another record through a string reference, plus a
 * stored description for display. The reference counts as valid when it is not blank, and it is
 * read as a MongoDB ObjectId.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    using MongoDB.Bson;

    public class Selecao : Tipo
    {
        #region CONSTRUCTORS

        public Selecao(string referencia, string descricaoReferencia, string titulo)
            : base(titulo)
        {
            this.Referencia = referencia;
            this.DescricaoReferencia = descricaoReferencia;
        }

        public Selecao(string titulo)
            : base(titulo)
        {
        }

        public Selecao()
        {
        }

        #endregion CONSTRUCTORS

        #region FIELDS

        private string referencia;

        private string descricaoReferencia;

        #endregion FIELDS

        #region PROPERTIES

        public virtual string Referencia
        {
            get { return this.referencia; }
            protected set { this.referencia = value; }
        }

        public virtual string DescricaoReferencia
        {
            get { return this.descricaoReferencia; }
            protected set { this.descricaoReferencia = value; }
        }

        /// <summary>
        /// A null, empty or whitespace-only reference is invalid, but the string is not checked
        /// here to be a well-formed ObjectId.
        /// </summary>
        public virtual bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(this.Referencia); }
        }

        /// <summary>
        /// Returns ObjectId.Empty for an invalid reference; a non-blank string that is not 24 hex
        /// digits makes ObjectId.Parse throw.
        /// </summary>
        public virtual ObjectId ReferenciaObjectId
        {
            get { return this.IsValid ? ObjectId.Parse(this.Referencia) : ObjectId.Empty; }
        }

        #endregion PROPERTIES
    }
}
