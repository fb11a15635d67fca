
/*
 * Holds an add-on's name and total value, both as strings. Criar gives an empty instance, and each
 * Com method sets one property on the receiver and then returns a fresh copy from Build, so a
 * chain keeps working on the newest copy.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class Addon
    {
        #region Propriedades

        public virtual string Name { get; set; }
        public virtual string TotalValue { get; set; }

        #endregion

        #region Construtores

        private Addon()
        {
        }

        private Addon(string name, string totalValue)
        {
            this.Name = name;
            this.TotalValue = totalValue;
        }

        #endregion

        #region Métodos


        protected virtual Addon Build()
        {
            return new Addon(this.Name, this.TotalValue);
        }

        public static Addon Criar()
        {
            return new Addon();
        }

        /// <summary>
        /// The receiver keeps the new Name too, so Criar().ComName("x").ComTotalValue("y") leaves
        /// the first instance with only Name set.
        /// </summary>
        public virtual Addon ComName(string name)
        {
            this.Name = name;
            return this.Build();
        }

        public virtual Addon ComTotalValue(string totalValue)
        {
            this.TotalValue = totalValue;
            return this.Build();
        }

        #endregion

    }
}
