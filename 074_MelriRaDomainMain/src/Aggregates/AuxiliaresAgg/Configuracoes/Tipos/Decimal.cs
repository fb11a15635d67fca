/*
 * Holds a configuration entry with a decimal value next to the title kept by Tipo.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    using System;

    public class Decimal : Tipo
    {
        /// <summary>
        /// Inside this namespace the name Decimal means this class, so the numeric type is written
        /// with the decimal keyword.
        /// </summary>
        public Decimal(decimal valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        public Decimal(string titulo)
            : base(titulo)
        {
        }

        public Decimal()
        {
        }

        #region FIELDS

        private decimal valor;

        #endregion FIELDS

        #region PROPERTIES

        public virtual decimal Valor
        {
            get { return this.valor; }
            protected set { this.valor = value; }
        }

        #endregion PROPERTIES
    }
}
