using System;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperDate
    {
        public static string FormatarData(this DateTime data, FormatoData formato)
        {
            switch (formato)
            {
                case FormatoData.yyyy_MM_dd:
                    return data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }
    }
}
