/*
 * Holds a configuration entry with an integer value and a list of code/description options, with
 * the title kept by the Tipo base. After construction, outside code can change the value only
 * through SetarValor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    using System.Collections.Generic;

    using MelriRa.Infrastructure.Crosscutting.Model;

    public class ComboBox : Tipo
    {
        #region FIELDS

        private int valor;

        private IEnumerable<CodigoDescricao> opcoes;

        #endregion FIELDS

        #region CONSTRUCTORS

        public ComboBox(int valor, IEnumerable<CodigoDescricao> opcoes, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
            this.Opcoes = opcoes;
        }

        /// <summary>
        /// Leaves Valor at 0 and both Opcoes and the title null.
        /// </summary>
        public ComboBox()
        {
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public virtual int Valor
        {
            get { return this.valor; }
            protected set { this.valor = value; }
        }

        public virtual IEnumerable<CodigoDescricao> Opcoes
        {
            get { return this.opcoes; }
            protected set { this.opcoes = value; }
        }

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Assigns the value without checking that it appears among Opcoes.
        /// </summary>
        public virtual void SetarValor(int valor)
        {
            this.Valor = valor;
        }

        #endregion METHODS
    }
}
