/*
 * One daily rate: a date and a total value, both kept as unparsed strings.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(DailyRateDtoNull))]
    public class DailyRateDto : EntityDto
    {
        /// <summary>
        /// Empty-string defaults keep unset values non-null; no date or number format is checked
        /// here.
        /// </summary>
        private string date = string.Empty;
        private string totalValue = string.Empty;

        public virtual string Date
        {
            get => this.date;
            set => this.date = value;

        }

        public virtual string TotalValue
        {
            get => this.totalValue;
            set => this.totalValue = value;
        }
    }
}
