/*
 * Describes one wholesale price tier: a minimum count, a maximum count and a unit price. It is
 * built with Criar and chained Com* calls, like the variation model, where each call mutates the
 * receiver and then returns a new copy.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class Wholesale
    {
        public virtual int min_count { get; protected set; }
        public virtual int max_count { get; protected set; }
        public virtual decimal unit_price { get; protected set; }

        private Wholesale() { }

        /// <summary>
        /// No relation between the bounds is enforced, so min_count 10 with max_count 5 is stored
        /// unchanged.
        /// </summary>
        private Wholesale(int min_count, int max_count, decimal unit_price)
        {
            this.min_count = min_count;
            this.max_count = max_count;
            this.unit_price = unit_price;
        }

        public static Wholesale Criar()
        {
            return new Wholesale();
        }

        public virtual Wholesale Build()
        {
            return new Wholesale(min_count, max_count, unit_price);
        }

        public virtual Wholesale ComMinimo(int min_count)
        {
            this.min_count = min_count;

            return Build();
        }

        public virtual Wholesale ComMaximo(int max_count)
        {
            this.max_count = max_count;

            return Build();
        }

        /// <summary>
        /// Despite the method name, this sets unit_price.
        /// </summary>
        public virtual Wholesale ComPreco(decimal unit_price)
        {
            this.unit_price = unit_price;

            return Build();
        }
    }
}
