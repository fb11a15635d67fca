/*
 * Abstract base of the configuration entry types; it holds only the title, which subclasses set.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    public abstract class Tipo
    {
        #region FIELDS

        private string titulo;

        #endregion FIELDS

        #region CONSTRUCTORS

        protected Tipo(string titulo = null)
        {
            this.Titulo = titulo;
        }

        /// <summary>
        /// Leaves Titulo null; a base call with no arguments resolves here rather than to the
        /// optional-parameter constructor.
        /// </summary>
        public Tipo()
        {
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public virtual string Titulo
        {
            get { return this.titulo; }
            protected set { this.titulo = value; }
        }

        #endregion PROPERTIES
    }
}
