/*
 * Models a set of per-day rates: DailyRate holds a date and a total value as strings plus an
 * integer meal plan, and DailyRates wraps a sequence of them. Both follow the same fluent pattern:
 * Criar returns an empty instance, and each Com method assigns one property on the receiver before
 * returning a fresh copy from Build.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class DailyRate
    {

        #region Propriedades

        public virtual string Date { get; set; }
        public virtual string TotalValue { get; set; }
        /// <summary>
        /// Defaults to 0 when never set, since it is an int, while the string properties default to
        /// null.
        /// </summary>
        public virtual int MealPlane { get; set; }

        #endregion

        #region Construtores

        private DailyRate()
        {
        }

        private DailyRate(string date, string totalValue, int mealPlane)
        {
            this.Date = date;
            this.TotalValue = totalValue;
            this.MealPlane = mealPlane;
        }

        #endregion

        #region Métodos


        protected virtual DailyRate Build()
        {
            return new DailyRate(this.Date, this.TotalValue, this.MealPlane);
        }

        public static DailyRate Criar()
        {            
            return new DailyRate();
        }

        public virtual DailyRate ComDate(string date)
        {
            this.Date = date;
            return this.Build();
        }

        public virtual DailyRate ComTotalValue(string totalValue)
        {
            this.TotalValue = totalValue;
            return this.Build();
        }

        public virtual DailyRate ComMealPlane(int mealPlane)
        {
            this.MealPlane = mealPlane;
            return this.Build();
        }

        #endregion

    }

    public class DailyRates
    {
        #region Propriedades

        public virtual IEnumerable<DailyRate> DailyRate { get; set; }

        #endregion

        #region Construtores

        private DailyRates()
        {
        }

        private DailyRates(IEnumerable<DailyRate> dailyRates)
        {            
            this.DailyRate = dailyRates;
        }

        #endregion

        #region Métodos


        /// <summary>
        /// Copies only the reference to the sequence, so the original and the copy share the same
        /// items, and any lazy query is enumerated by whoever reads it.
        /// </summary>
        protected virtual DailyRates Build()
        {
            return new DailyRates(this.DailyRate);
        }

        public static DailyRates Criar()
        {
            return new DailyRates();
        }

        /// <summary>
        /// Accepts null or an empty sequence without any check.
        /// </summary>
        public virtual DailyRates ComDailyRate(IEnumerable<DailyRate> dailyRate)
        {
            this.DailyRate = dailyRate;
            return this.Build();
        }

        #endregion

    }
}
