/*
 * Empty daily rate with its own backing fields; assignments land in these, leaving the base
 * class's private fields at their empty defaults.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class DailyRateDtoNull : DailyRateDto
    {
        private string date = string.Empty;
        private string totalValue = string.Empty;
        public override string Date
        {
            get => this.date;
            set => this.date = value;
        }

        public override string TotalValue
        {
            get => this.totalValue;
            set => this.totalValue = value;
        }
    }
}
