/*
 * Sequence of daily rates that starts as an empty list of empty-object rates, so enumeration works
 * before anything is assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(DailyRatesDtoNull))]
    public class DailyRatesDto : EntityDto
    {

        private IEnumerable<DailyRateDto> dailyRate = new List<DailyRateDtoNull>();
        public virtual IEnumerable<DailyRateDto> DailyRate
        {
            get => this.dailyRate;
            set => this.dailyRate = value;
        }
    }
}
