using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Schedules
{
    /// <summary>
    /// Weekdays in the form the API's time ranges take them.
    /// </summary>
    public static class TratarDiasDaSemanaParaIfood
    {
        public static List<string> AdicionarTodosOsDiasDaSemana()
        {
            return new List<string> { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
        }
    }
}
