using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Classe IE
    /// </summary>
    /// <since>27/02/2014</since>
    public class IE
    {
        #region Propriedades

        /// <summary>
        /// Gets the numero.
        /// </summary>
        /// <value>The numero.</value>
        public virtual string Numero { get; protected set; }

        /// <summary>
        /// Gets the uf.
        /// </summary>
        /// <value>The uf.</value>
        public virtual UF Uf { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="IE"/> .
        /// </summary>
        /// <param name="numero">O número da IE.</param>
        /// <param name="uf">A UF da IE.</param>
        public IE(string numero, UF uf)
        {
            // The number must have at least one character. The UF is not checked and may be stored
            // as given. The check runs before the assignments, so an invalid number never yields
            // an instance.
            AssertionConcern.AssertArgumentLength(numero, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Numero", this.GetType().Name));
            this.Uf = uf;
            this.Numero = numero;
        }
        /// <summary>
        /// Para uso no NHibernate.
        /// </summary>
        public IE()
        {
        }

        #endregion
    }
}
