/*
 * Checks that CalculoTempo turns decimal hours into hours, minutes and seconds, and turns them
 * back into the same decimal.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using Xunit;

namespace Suite.Tests.Mvvm
{
    public class CalculoTempoTests
    {
        [Fact]
        public void Decimal_hours_split_into_hours_minutes_and_seconds_and_join_back()
        {
            // The 0.0875 of an hour is 315 seconds, which is 5 minutes and 15 seconds, so 26.0875
            // shows as 26:05:15.
            var tempo = new CalculoTempo(26.0875m);

            Assert.Equal(26, tempo.Hora);
            Assert.Equal(5, tempo.Minuto);
            Assert.Equal(15, tempo.Segundo);
            Assert.Equal("26:05:15", tempo.TempoString);
            Assert.Equal(26.0875m, new CalculoTempo(26, 5, 15).TempoDecimal);
        }
    }
}
