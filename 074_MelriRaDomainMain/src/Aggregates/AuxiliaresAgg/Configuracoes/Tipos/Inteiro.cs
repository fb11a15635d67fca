/*
 * Holds a configuration entry with an integer value next to the title kept by Tipo.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    public class Inteiro : Tipo
    {
        public Inteiro(int valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        /// <summary>
        /// Sets only the title, so Valor stays 0, and outside code cannot change it later because
        /// its setter is protected.
        /// </summary>
        public Inteiro(string titulo)
            : base(titulo)
        {
        }

        public Inteiro()
        {
        }

        #region FIELDS

        private int valor;

        #endregion FIELDS

        #region PROPERTIES

        public virtual int Valor
        {
            get { return this.valor; }
            protected set { this.valor = value; }
        }

        #endregion PROPERTIES
    }
}
