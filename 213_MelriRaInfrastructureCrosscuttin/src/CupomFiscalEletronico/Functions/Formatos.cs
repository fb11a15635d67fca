/*
 * Supplies two fixed pattern strings and an extension method that turns a year-first date string
 * into a DateTime. That method falls back to the current time whenever it cannot parse the input.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions
{
    public static class Formatos
    {
        public static string FormatoAnoMesDiaHoraMinutoSegundoSat()
        {
            return "AAAAMMDDhhmmss";
        }

        public static string FormatoAnoMesDiaSat()
        {
            return "AAAAMMDD";
        }

        public static DateTime FormatarDataSat(this string data, char separador = '-')
        {
            try
            {
                if (string.IsNullOrEmpty(data))
                {
                    return DateTime.Now;
                }

                var data2 = data.Split(separador);

                // Reorders the year-first parts into day/month/year before parsing, so
                // "YYYY-MM-DD" becomes "DD/MM/YYYY", which is read with the current culture. A
                // string with fewer than three parts throws and lands in the catch.
                return DateTime.Parse(data2[2] + "/" + data2[1] + "/" + data2[0]);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }
    }
}
