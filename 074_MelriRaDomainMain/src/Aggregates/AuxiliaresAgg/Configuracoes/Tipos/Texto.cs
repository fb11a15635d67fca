/*
 * Holds a configuration entry with a string value next to the title kept by Tipo.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    public class Texto : Tipo
    {
        /// <summary>
        /// Stores the value exactly as given, with no special handling of null or empty, unlike
        /// Senha.
        /// </summary>
        public Texto(string valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        public Texto(string titulo)
            : base(titulo)
        {
        }

        public Texto()
        {
        }

        #region FIELDS

        private string valor;

        #endregion FIELDS

        #region PROPERTIES

        public virtual string Valor
        {
            get { return this.valor; }
            protected set { this.valor = value; }
        }

        #endregion PROPERTIES
    }
}
